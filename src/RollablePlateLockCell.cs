/*
 * Accepts only rollable plates that have not rolled, and never unlocks them when they fill,
 * because CheckToUnlock is empty.
 */
using UnityEngine;

public class RollablePlateLockCell : PlateLockCell {
    #region UnlockPhase
    protected override bool CanAcceptItem(DragAndDropItem draggedItem)
    {
        return base.CanAcceptItem(draggedItem) && draggedItem.RootTransform.GetComponentInChildren<RollablePlateCell>()!=null && !draggedItem.RootTransform.GetComponentInChildren<RollablePlateCell>().rolled;
    }

    /// <summary>
    /// Empty so that filling the plate does not release it from the lock.
    /// </summary>
    protected override void CheckToUnlock()
    {
    }
    #endregion
    
}
