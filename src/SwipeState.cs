/*
 * Tutorial step asking the player to swipe a doner machine left or down. StartState opens input
 * for the machine of the given food type and slot type, shows the localized prompt with the food's
 * name, and animates a drag from the machine in the swipe direction. The step ends on a Swiped
 * event from a machine with the same food type and slot type.
 */
using I2.Loc;
using UnityEngine;

public class SwipeState : TutorialState
{
    /// <summary>
    /// The value's name completes the prompt term, e.g. "Tutorial_Swipe_LEFT".
    /// </summary>
    public enum Direction { LEFT, DOWN };

    private Direction direction;
    private FoodTypeData foodType;
    private SlotType slotType;

    public SwipeState(Direction direction, FoodTypeData foodType, SlotType slotType) : base()
    {
        this.direction = direction;
        this.foodType = foodType;
        this.slotType = slotType;
    }

    public override void StartState(GameObject source, GameObject destination)
    {
        Debug.Log("Tutorial: SwipeState - StartState");
        // Enables the swipes of the matching machine only.
        ChangeRaycast(foodType, slotType, true);
        this.ConfigureTutor();
    }

    private void ConfigureTutor()
    {
        string foodLocTerm = null;
        // TryGetValue leaves foodLocTerm null when the food has no entry in the map.
        GamePlayController.Instance.DataManager.FoodTypeMap.TryGetValue(foodType, out foodLocTerm);
        // The prompt's {0} placeholder receives the food's translated name.
        string text = string.Format(LocalizationManager.GetTranslation("Tutorial_Swipe_" + direction), LocalizationManager.GetTranslation(foodLocTerm));
        Tutor tutor = GamePlayController.Instance.TutorialManager.Tutor;
        tutor.ActivateTutorPerson(true);
        tutor.SetText(text);

        // Only components on each object itself are checked here, while EndState also searches the
        // children of the event's source.
        GameObject machine = GamePlayController.Instance.TutorialManager.tutorializedObjects.Find(obj => obj.GetComponent<DonerMachine>() != null);
        // With no such machine, only the tutor person and text are shown.
        if (machine != null)
        {
            Vector3 position = machine.transform.position;
            // 150 units in world position along -x for LEFT or -y for DOWN, the way the swipe must
            // go.
            Vector3 offset = direction == Direction.LEFT ? new Vector3(-150f, 0f, 0f) : new Vector3(0f, -150f, 0f);
            tutor.AnimateDrag(position, position + offset);
            tutor.SetTutorPositionAccordingToPointer(machine.GetComponent<RectTransform>());
        }
    }

    /// <summary>
    /// The direction is not checked: the machine reports only the gesture its state expects.
    /// </summary>
    public override bool EndState(TutorialEvent tutorialEvent, GameObject source, GameObject destination)
    {
        if (tutorialEvent != TutorialEvent.Swiped)
        {
            return false;
        }

        // Searched among the source's children, so the event may come from a parent of the
        // machine.
        DonerMachine machine = source.GetComponentInChildren<DonerMachine>();
        return (machine.foodTypeID == foodType && machine.slotType == slotType);
    }
}
