using Garnorex;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Script of the ingredient items in the game.
/// </summary>
public class IngredientItem : SpriteChangableItem{

    protected override void BeginDragJob(PointerEventData eventData)
    {
        base.BeginDragJob(eventData);
    }

    /// <summary>
    /// This method defines the process of recreating the dragged item.
    /// </summary>
    protected override void CloneTheDraggedItem()
    {
        if (attachedCell.GetComponent<IngredientCell>() != null)
        {
            try
            {
                // A null result from the spawn is reported to analytics, not thrown, so the drag
                // still finishes.
                GameObject clone = GamePlayController.Instance.SpawnNewItem(attachedCell.GetComponent<IngredientCell>().foodTypeID);
                attachedCell.ArrangeTransformSettings(clone.transform, attachedCell.RootTransform);
            }
            catch (NullReferenceException ex)
            {
                GarnorexAnalytics.LogCustomError(GarnorexAnalytics.ErrorSeverity.Error, ex.ToString());
            }
        }
        else
        {
            Debug.Log("Ingredient Item is not placed as a child of ingredient cell");
        }

        //Since this item is taken from a cell for preparation, change it's sprite ready to serve if it has any.
        ChangeImage(readyToServeSprite);
    }
}
