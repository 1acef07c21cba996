using System.Collections;
using UnityEngine;

/// <summary>
/// A prepared burnable item not taken within burnTime seconds burns (its type becomes Garbage).
/// Taking it stops the countdown; an item back after a refused drop starts it again.
/// </summary>
public class BurnableItemCell : PreparedItemCell
{
    [Tooltip("Seconds a prepared item may stay on the cell before it burns.")]
    public float burnTime = 5f;

    protected IEnumerator burnEnumInstance;

    public override void ArrangeTransformSettings(Transform draggedItemTransform, Transform parentTransform)
    {
        base.ArrangeTransformSettings(draggedItemTransform, parentTransform);

        // A prepared item that returns after a refused drop goes on cooking.
        BurnableItem burnableItem = mainPreparedItem as BurnableItem;
        if (burnableItem != null && !burnableItem.CheckPreparationAvailability() && !burnableItem.GetIsBurned())
        {
            StartBurning();
        }
    }

    protected override void UnlockItem(DragAndDropItem draggedItem)
    {
        base.UnlockItem(draggedItem);
        StartBurning();
    }

    public override void OnItemPicked()
    {
        base.OnItemPicked();
        // Taken in time: the item stays as it is.
        StopBurning();
    }

    public override void Flushed()
    {
        StopBurning();
        base.Flushed();
    }

    protected virtual void StartBurning()
    {
        StopBurning();
        if (isActiveAndEnabled && preparedItems != null)
        {
            burnEnumInstance = BurnEnum();
            StartCoroutine(burnEnumInstance);
        }
    }

    protected virtual void StopBurning()
    {
        if (burnEnumInstance != null)
        {
            StopCoroutine(burnEnumInstance);
            burnEnumInstance = null;
            // The smoke BeforeBurnJobs started goes with the countdown.
            foreach (PreparedItem preparedItem in preparedItems)
            {
                preparedItem.StopCookingAnimation();
            }
        }
    }

    protected virtual IEnumerator BurnEnum()
    {
        // The items on the cell are kept for the whole countdown, since a flush clears the cell's
        // references.
        PreparedItem[] itemsOnTheCell = preparedItems;

        foreach (PreparedItem preparedItem in itemsOnTheCell)
        {
            BurnableItem burnableItem = preparedItem as BurnableItem;
            if (burnableItem != null)
            {
                burnableItem.BeforeBurnJobs();
            }
        }

        // Scaled time: a paused game does not burn the food.
        yield return new WaitForSeconds(burnTime);

        bool soundPlayed = false;
        foreach (PreparedItem preparedItem in itemsOnTheCell)
        {
            BurnableItem burnableItem = preparedItem as BurnableItem;
            if (burnableItem != null && !burnableItem.GetIsBurned())
            {
                // One burn sound for the cell, even when a plate burns with its ingredients.
                if (!soundPlayed)
                {
                    burnableItem.PlayBurnSound();
                    soundPlayed = true;
                }
                burnableItem.SetItemAsBurned();
                // The first burnt item of a save teaches the bin.
                GamePlayController.Instance.TutorialManager.StartGarbageTutorial(burnableItem.RootTransform.gameObject);
            }
        }
        burnEnumInstance = null;
    }
}
