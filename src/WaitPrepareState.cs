/*
 * Tutorial step that waits for a food item to be unlocked, optionally in a specific slot.
 * StartState calls ChangeRaycast with the food, the slot or SlotType.None, and true. It then
 * activates the tutor person and shows either a generic prompt or one that names the localized
 * food. EndState completes only on an ItemUnlocked event with a non-null source. When a slot is
 * set it matches the source's Cell slotType; otherwise it matches the DragAndDropItem's
 * initialFoodTypeID.
 */
using I2.Loc;
using UnityEngine;

public class WaitPrepareState : TutorialState
{
    public enum Message { DEFAULT, PRODUCT };

    private Message message;
    /// <summary>
    /// These are nullable so slotType can stay unset when the first constructor is used. Both
    /// constructors always set foodType, so reading foodType.Value is valid.
    /// </summary>
    private FoodTypeData? foodType;
    private SlotType? slotType;

    public WaitPrepareState(FoodTypeData foodType, Message message = Message.DEFAULT) : base()
    {
        this.foodType = foodType;
        this.message = message;
    }

    public WaitPrepareState(FoodTypeData foodType, SlotType slotType, Message message = Message.DEFAULT) : base()
    {
        this.foodType = foodType;
        this.slotType = slotType;
        this.message = message;
    }

    public override void StartState(GameObject source, GameObject destination)
    {
        Debug.Log("Tutorial: WaitPrepareState - StartState");
        this.ConfigureRaycast();
        this.ConfigureTutor();
    }

    private void ConfigureRaycast()
    {
        if (slotType.HasValue) {
            ChangeRaycast(foodType.Value, slotType.Value, true);
        } else {
            ChangeRaycast(foodType.Value, SlotType.None, true);
        }
    }

    private void ConfigureTutor()
    {
        string text = string.Empty;
        if (message == Message.DEFAULT) {
            text = LocalizationManager.GetTranslation("Tutorial_WaitPrep");
        } else {
            string foodLocTerm = null;
            // If the food has no entry in the map, foodLocTerm stays null, and that null is passed
            // on to GetTranslation.
            GamePlayController.Instance.DataManager.FoodTypeMap.TryGetValue(foodType.Value, out foodLocTerm);
            text = string.Format(LocalizationManager.GetTranslation("Tutorial_WaitPrep_Product"), LocalizationManager.GetTranslation(foodLocTerm));
        }
        Tutor tutor = GamePlayController.Instance.TutorialManager.Tutor;
        tutor.ActivateTutorPerson(true);
        tutor.SetText(text);
    }

    public override bool EndState(TutorialEvent tutorialEvent, GameObject source, GameObject destination)
    {
        // If different event comes we dont care
        if (tutorialEvent != TutorialEvent.ItemUnlocked || source == null)
        {
            return false;
        }

        // If item is added to selected slot, complete state
        if (slotType.HasValue)
        {
            Cell cell = source.GetComponentInChildren<Cell>();
            return (cell != null && cell.slotType == slotType.Value);
        }
        // If raw food is retrieved, complete state
        else
        {
            DragAndDropItem dndItem = source.GetComponentInChildren<DragAndDropItem>();
            return (dndItem != null && dndItem.initialFoodTypeID == foodType.Value);
        }
    }
}
