/*
 * Implements a cell that holds only items whose CurrentTypeID is listed in acceptedFoodTypeDatas.
 * A successful placement sets holdsItem, switches off the cell's own raycast, and rescales the
 * item to the cell width. Flushed, run on enable and game reset, restores the raycast by cell type
 * and clears holdsItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemHolderCell: DragAndDropCell
{
    public List<FoodTypeData> acceptedFoodTypeDatas;
    protected bool holdsItem;

    protected override void OnEnable()
    {
        base.OnEnable();
        Flushed();
    }

    /// <summary>
    /// Both the cellType rule and the accepted type list must pass.
    /// </summary>
    public override bool CanDrop(DragAndDropItem draggedItem)
    {
        return base.CanDrop(draggedItem) && CanAcceptItem(draggedItem);
    }

    /// <summary>
    /// The type check is repeated because PlaceItem is also called directly by OneTapCell, without
    /// going through CanDrop.
    /// </summary>
    public override bool PlaceItem(DragAndDropItem draggedItem)
    {
        if (CanAcceptItem(draggedItem) && base.PlaceItem(draggedItem))
        {
            holdsItem = true;
            return true;
        }
        return false;
    }

    /// <summary>
    /// An empty list accepts nothing.
    /// </summary>
    protected virtual bool CanAcceptItem(DragAndDropItem draggedItem)
    {
        for (int i = 0; i < acceptedFoodTypeDatas.Count; i++)
        {
            if (acceptedFoodTypeDatas[i].Equals(draggedItem.CurrentTypeID))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Only drop-capable cell types get their raycast back.
    /// </summary>
    public override void Flushed()
    {
        if (cellType == CellType.DragAndDrop || cellType == CellType.DropOnly)
        {
            MakeRaycast(true);
        }
        else
        {
            MakeRaycast(false);
        }
        holdsItem = false;
    }

    public override void ArrangeTransformSettings(Transform draggedItemTransform, Transform parentTransform)
    {
        base.ArrangeTransformSettings(draggedItemTransform, parentTransform);
        MakeRaycast(false);
        RectTransform parentRect = parentTransform.GetComponent<RectTransform>();
        RectTransform rect = draggedItemTransform.GetComponentInChildren<DragAndDropItem>().GetComponent<RectTransform>();
        // For example, a 200-wide cell and a 100-wide item give a multiplier of 2. Abs keeps it
        // positive if a width is negative.
        float multiplier = Mathf.Abs(parentRect.rect.width / rect.rect.width);
        draggedItemTransform.GetComponentInChildren<DragAndDropItem>().SetInitialScale(multiplier);
    }
}
