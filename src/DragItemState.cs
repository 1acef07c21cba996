using I2.Loc;
using UnityEngine;

/// <summary>
/// Tutorial step that waits until the player drops the given food into a cell of the given slot
/// type, such as a plate, a cooker or a customer.
/// </summary>
public class DragItemState : TutorialState
{
    private FoodTypeData foodType;
    private SlotType slotType;
    private GameObject droppedOn;

    public DragItemState(FoodTypeData foodType, SlotType slotType) : base()
    {
        this.foodType = foodType;
        this.slotType = slotType;
    }

    /// <summary>
    /// The root of the cell the food was dropped on when the step ended; TipState reads the
    /// customer from here.
    /// </summary>
    public GameObject DroppedOn { get { return droppedOn; } }

    public override void StartState(GameObject source, GameObject destination)
    {
        Debug.Log("Tutorial: DragItemState - StartState");
        ChangeRaycast(foodType, slotType, true);
        this.ConfigureTutor();
    }

    /// <summary>
    /// Shows the slot's message with the food's translated name and moves the pointer from the
    /// first taught item of this food to the first taught cell of this slot type. Without such a
    /// cell yet, for example before the customer arrives, the pointer taps on the item.
    /// </summary>
    private void ConfigureTutor()
    {
        string foodLocTerm = null;
        GamePlayController.Instance.DataManager.FoodTypeMap.TryGetValue(foodType, out foodLocTerm);
        string text = string.Format(LocalizationManager.GetTranslation("Tutorial_Drag_" + slotType), LocalizationManager.GetTranslation(foodLocTerm));
        Tutor tutor = GamePlayController.Instance.TutorialManager.Tutor;
        tutor.ActivateTutorPerson(true);
        tutor.SetText(text);

        var objects = GamePlayController.Instance.TutorialManager.tutorializedObjects;
        // A customer's root also holds its order's copies of the food; those are not the item to drag.
        GameObject item = objects.Find(obj => obj.GetComponentInChildren<DragAndDropItem>() != null && obj.GetComponentInChildren<DragAndDropItem>().initialFoodTypeID == foodType && !obj.GetComponentInChildren<DragAndDropItem>().IsOnCustomer());
        GameObject cell = objects.Find(obj => obj.GetComponentInChildren<Cell>() != null && obj.GetComponentInChildren<Cell>().slotType == slotType);
        if (item != null && cell != null)
        {
            tutor.AnimateDrag(item.transform.position, cell.transform.position);
            tutor.SetTutorPositionAccordingToPointer(item.GetComponent<RectTransform>(), cell.GetComponent<RectTransform>());
        }
        else if (item != null)
        {
            tutor.ChangeTutorPointerPosition(item.transform.position);
            tutor.ActivateTutorPointer(true, false);
            tutor.SetTutorPositionAccordingToPointer(item.GetComponent<RectTransform>());
        }
    }

    /// <summary>
    /// Returns true only for an ItemDropped event whose item is this food and whose cell has this
    /// slot type; a drop of another food or into another cell keeps the state active.
    /// </summary>
    public override bool EndState(TutorialEvent tutorialEvent, GameObject source, GameObject destination)
    {
        if (tutorialEvent != TutorialEvent.ItemDropped)
        {
            return false;
        }

        DragAndDropItem dndItem = source.GetComponentInChildren<DragAndDropItem>();
        Cell cell = destination.GetComponentInChildren<Cell>();
        if (dndItem.initialFoodTypeID == foodType && cell.slotType == slotType)
        {
            droppedOn = destination;
            return true;
        }
        return false;
    }
}
