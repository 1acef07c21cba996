/*
 * One tutorial step that teaches dragging a given food type onto a given slot type. StartState
 * opens input for that pair and sets up the tutor's text and pointer. EndState finishes the step
 * only when an ItemDropped event brings a matching item to a matching cell. It then keeps that
 * cell's object in DroppedOn.
 */
using I2.Loc;
using UnityEngine;

public class DragItemState : TutorialState
{
    private FoodTypeData foodType;
    private SlotType slotType;
    /// <summary>
    /// Null until EndState succeeds; then the destination that completed the step.
    /// </summary>
    private GameObject droppedOn;

    public DragItemState(FoodTypeData foodType, SlotType slotType) : base()
    {
        this.foodType = foodType;
        this.slotType = slotType;
    }

    public GameObject DroppedOn { get { return droppedOn; } }

    public override void StartState(GameObject source, GameObject destination)
    {
        Debug.Log("Tutorial: DragItemState - StartState");
        ChangeRaycast(foodType, slotType, true);
        this.ConfigureTutor();
    }

    /// <summary>
    /// Without a taught cell of this slot type yet, e.g. before the customer arrives, the pointer
    /// taps on the item.
    /// </summary>
    private void ConfigureTutor()
    {
        string foodLocTerm = null;
        // The food's prefab name from FoodTypeMap doubles as its localization term; a missing
        // entry leaves it null.
        GamePlayController.Instance.DataManager.FoodTypeMap.TryGetValue(foodType, out foodLocTerm);
        // The term's name is built from the slot type's enum name, and the translated food term
        // fills its first format slot.
        string text = string.Format(LocalizationManager.GetTranslation("Tutorial_Drag_" + slotType), LocalizationManager.GetTranslation(foodLocTerm));
        Tutor tutor = GamePlayController.Instance.TutorialManager.Tutor;
        tutor.ActivateTutorPerson(true);
        tutor.SetText(text);

        // Only objects registered for the current step are searched; StartCurrentState empties
        // this list before StartState runs.
        var objects = GamePlayController.Instance.TutorialManager.tutorializedObjects;
        // A customer's root also holds its order's copies of the food; those are not the item to drag.
        GameObject item = objects.Find(obj => obj.GetComponentInChildren<DragAndDropItem>() != null && obj.GetComponentInChildren<DragAndDropItem>().initialFoodTypeID == foodType && !obj.GetComponentInChildren<DragAndDropItem>().IsOnCustomer());
        // First registered object with a child cell of the taught slot type, or null.
        GameObject cell = objects.Find(obj => obj.GetComponentInChildren<Cell>() != null && obj.GetComponentInChildren<Cell>().slotType == slotType);
        // With no matching item at all, neither branch runs, so only the tutor and its text
        // appear, without a pointer.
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

    public override bool EndState(TutorialEvent tutorialEvent, GameObject source, GameObject destination)
    {
        if (tutorialEvent != TutorialEvent.ItemDropped)
        {
            return false;
        }

        DragAndDropItem dndItem = source.GetComponentInChildren<DragAndDropItem>();
        Cell cell = destination.GetComponentInChildren<Cell>();
        // Both must match; the right item dropped on a cell of another slot type keeps the step
        // running.
        if (dndItem.initialFoodTypeID == foodType && cell.slotType == slotType)
        {
            droppedOn = destination;
            return true;
        }
        return false;
    }
}
