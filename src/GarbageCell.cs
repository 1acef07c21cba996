/*
 * Implements a trash slot. A placed item is not kept: it is removed, a penalty is charged against
 * total earnings and shown through TrashTextAnim, and a "dispose" achievement is counted. Pointer
 * enter and exit show or hide an opened-lid object with open and close sounds, instead of scaling
 * items. Start registers the cell as GamePlayController's GarbageCell.
 */
using UnityEngine;

public class GarbageCell : DragAndDropCell
{
    private GameObject garbageOpenObject;
    private TrashTextAnim trashTextAnim;

    /// <summary>
    /// The opened-lid object is looked up as a sibling named "GarbageOpened" under the parent and
    /// starts hidden.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Transform garbageOpen = transform.parent.Find("GarbageOpened");
        if (garbageOpen != null)
        {
            garbageOpenObject = garbageOpen.gameObject;
            garbageOpenObject.SetActive(false);
        }
        else
        {
            Debug.Log("There is no GarbageOpened Object in Place");
        }

        trashTextAnim = transform.parent.GetComponentInChildren<TrashTextAnim>();

    }

    private void Start()
    {
        GamePlayController.Instance.GarbageCell = this;
    }

    /// <summary>
    /// EndDragJob and the penalty run before RemoveTheItem, because the penalty reads the item's
    /// price and plate contents.
    /// </summary>
    public override bool PlaceItem(DragAndDropItem draggedItem)
    {
        if (draggedItem != null)
        {
            GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.ItemDropped, draggedItem.RootTransform.gameObject,rootTransform.gameObject);
            DragAndDropItem.isDropped = true;
            draggedItem.EndDragJob();
            trashTextAnim.StartCloseCallEffect(GivePunishmentForThrowingGarbage(draggedItem).ToString());
            draggedItem.RemoveTheItem();
            
            AchievementManager manager = FindObjectOfType<AchievementManager>();
            manager.UpdateAchievements(new System.Collections.Generic.Dictionary<string, int> { { "dispose", 1 } });
            return true;
        }
        return false;
    }

    /// <summary>
    /// A plate costs a third of its total, rounded up, so 10 gives 4. Any other item costs half its
    /// price, rounded up, so 5 gives 3.
    /// </summary>
    private int GivePunishmentForThrowingGarbage(DragAndDropItem draggedItem)
    {
        int price = 0;
        if (draggedItem.RootTransform.GetComponentInChildren<PlateCell>() != null)
        {
            price=Mathf.CeilToInt(draggedItem.RootTransform.GetComponentInChildren<PlateCell>().GetTotalPriceOfThePlate() / 3.0f);
        }
        else
        {
            price = Mathf.CeilToInt(draggedItem.PriceOfTheItem / 2.0f);
        }

        // Earnings never go below zero: with 3 earned and a penalty of 4, they drop to 0. The full
        // penalty is still returned for display.
        if (GamePlayController.Instance.TotalEarnings - price > 0)
        {
            GamePlayController.Instance.MenuManager.SetTotalInGameCoin(1, GamePlayController.Instance.TotalEarnings, GamePlayController.Instance.TotalEarnings - price);
            GamePlayController.Instance.TotalEarnings -= price;
        }
        else
        {
            GamePlayController.Instance.MenuManager.SetTotalInGameCoin(1, GamePlayController.Instance.TotalEarnings, 0);
            GamePlayController.Instance.TotalEarnings = 0;
        }
        return price;
    }

    /// <summary>
    /// Stops both lid events, so an open and a close sound never play over each other.
    /// </summary>
    private void StopTheSounds()
    {
        SoundManagerWwise.Instance.StopEvent(SoundManagerWwise.garbage_can_open, 0, gameObject);
        SoundManagerWwise.Instance.StopEvent(SoundManagerWwise.garbage_can_close, 0, gameObject);
    }
    protected override void OnPointerEnterScaleJobs()
    {
        if (!garbageOpenObject.activeSelf)
        {
            StopTheSounds();
            garbageOpenObject.SetActive(true);
            SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.garbage_can_open, gameObject);
        }
    }

    protected override void OnPointerExitJobs()
    {
        if (garbageOpenObject.activeSelf)
        {
            StopTheSounds();
            SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.garbage_can_close, gameObject);
            garbageOpenObject.SetActive(false);
        }
    }
}
