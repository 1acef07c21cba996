/*
 * Tutorial step that asks the player to tap the station for one food type. On start it enables
 * raycasts for that food's tap station and fills the tutor text with the food's localized name. It
 * then points at the first tutorialized object carrying a OneTapCell. The step ends only on a
 * CellTapped event whose source holds a cell for the same food.
 */
using I2.Loc;
using UnityEngine;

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

    private void ConfigureTutor()
    {
        string foodLocTerm = null;
        // The bool result is ignored; a food with no entry leaves the term null.
        GamePlayController.Instance.DataManager.FoodTypeMap.TryGetValue(foodType, out foodLocTerm);
        string text = string.Format(LocalizationManager.GetTranslation("Tutorial_OneTapCell"), LocalizationManager.GetTranslation(foodLocTerm));
        Tutor tutor = GamePlayController.Instance.TutorialManager.Tutor;
        tutor.ActivateTutorPerson(true);
        tutor.SetText(text);

        GameObject cell = GamePlayController.Instance.TutorialManager.tutorializedObjects.Find(obj => obj.GetComponent<OneTapCell>() != null);
        // With no tap cell among the tutorialized objects, the tutor text still shows but no
        // pointer is placed.
        if (cell != null)
        {
            tutor.ChangeTutorPointerPosition(cell.transform.position);
            tutor.ActivateTutorPointer(true, false);
            tutor.SetTutorPositionAccordingToPointer(cell.GetComponent<RectTransform>());
        }
    }

    public override bool EndState(TutorialEvent tutorialEvent, GameObject source, GameObject destination)
    {
        if (tutorialEvent != TutorialEvent.CellTapped)
        {
            return false;
        }

        return source.GetComponentInChildren<OneTapCell>().foodTypeID == foodType;
    }
}
