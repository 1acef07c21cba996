/*
 * Implements an abstract holder that locks an item after a successful placement by switching its
 * raycast off and holding it there. UnlockItem reverses the lock and reports ItemUnlocked to the
 * tutorial, but this class never calls it.
 */
using UnityEngine;

public abstract class LockCell : ItemHolderCell
{
    /// <summary>
    /// The item is locked only when the base placement, including the type check, succeeds.
    /// </summary>
    public override bool PlaceItem(DragAndDropItem draggedItem)
    {
        if (base.PlaceItem(draggedItem))
        {
            LockItem(draggedItem);
            return true;
        }
        return false;
    }

    protected virtual void LockItem(DragAndDropItem draggedItem)
    {
        draggedItem.MakeRaycast(false);
        draggedItem.RaycastLock=true;
    }

    /// <summary>
    /// The lock is cleared before the raycast is switched back on.
    /// </summary>
    protected virtual void UnlockItem(DragAndDropItem draggedItem)
    {
        draggedItem.RaycastLock = false;
        draggedItem.MakeRaycast(true);
        GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.ItemUnlocked, draggedItem.RootTransform.gameObject, rootTransform.gameObject);
    }
}
