using I2.Loc;
using UnityEngine;

/// <summary>
/// Tutorial step that waits until the player taps the tap station of the given food.
/// </summary>
public class OneTapCellState : TutorialState
{
    private FoodTypeData foodType;

    public OneTapCellState(FoodTypeData foodType) : base()
    {
        this.foodType = foodType;
    }

    public override void StartState(GameObject source, GameObject destination)
    {
        Debug.Log("Tutorial: OneTapCellState - StartState");
        // Tap stations answer to the generic OneTapCell slot type together with their food.
        ChangeRaycast(foodType, SlotType.OneTapCell, true);
        this.ConfigureTutor();
    }

    /// <summary>
    /// Points at the station that answered the raycast change as the taught one.
    /// </summary>
    private void ConfigureTutor()
    {
        string foodLocTerm = null;
        GamePlayController.Instance.DataManager.FoodTypeMap.TryGetValue(foodType, out foodLocTerm);
        string text = string.Format(LocalizationManager.GetTranslation("Tutorial_OneTapCell"), LocalizationManager.GetTranslation(foodLocTerm));
        Tutor tutor = GamePlayController.Instance.TutorialManager.Tutor;
        tutor.ActivateTutorPerson(true);
        tutor.SetText(text);

        GameObject cell = GamePlayController.Instance.TutorialManager.tutorializedObjects.Find(obj => obj.GetComponent<OneTapCell>() != null);
        if (cell != null)
        {
            tutor.ChangeTutorPointerPosition(cell.transform.position);
            tutor.ActivateTutorPointer(true, false);
            tutor.SetTutorPositionAccordingToPointer(cell.GetComponent<RectTransform>());
        }
    }

    /// <summary>
    /// Returns true only for a CellTapped event from a tap station of this food.
    /// </summary>
    public override bool EndState(TutorialEvent tutorialEvent, GameObject source, GameObject destination)
    {
        if (tutorialEvent != TutorialEvent.CellTapped)
        {
            return false;
        }

        return source.GetComponentInChildren<OneTapCell>().foodTypeID == foodType;
    }
}
