/*
 * Locks a plate that is placed in it and releases the plate's item once all of the plate's
 * locations are filled. After a successful placement, it subscribes to the plate's OnItemPlaced
 * and checks right away. When the check passes, it unsubscribes and forgets the plate.
 */
using UnityEngine;

public class PlateLockCell : LockCell
{
    /// <summary>
    /// Plate currently being watched for completion. It is null after unlock.
    /// </summary>
    private PlateCell plateCell;

    public override bool PlaceItem(DragAndDropItem draggedItem)
    {
        if (CanAcceptItem(draggedItem))
        {
            if (base.PlaceItem(draggedItem))
            {
                plateCell=draggedItem.RootTransform.GetComponentInChildren<PlateCell>();
                // Each later placement on the plate re-runs the fill check.
                plateCell.OnItemPlaced += CheckToUnlock;
                // A plate that comes back full (a baked pide) is released at once.
                CheckToUnlock();
                return true;
            }
        }

        return false;
    }


    protected override bool CanAcceptItem(DragAndDropItem draggedItem)
    {
        return base.CanAcceptItem(draggedItem) && draggedItem.RootTransform.GetComponentInChildren<PlateCell>() != null;
    }

    protected virtual void CheckToUnlock()
    {
        // Zero or fewer remaining locations means the plate is full. The plate's draggable item is
        // unlocked and the subscription is removed so the check stops firing.
        if (plateCell.LocationHolderManager.GetRemainingItemCount()<=0)
        {
            UnlockItem(plateCell.RootTransform.GetComponentInChildren<DragAndDropItem>());
            plateCell.OnItemPlaced -= CheckToUnlock;
            plateCell = null;
        }
    }
}
