using I2.Loc;
using UnityEngine;

public class RollState : TutorialState
{
    private FoodTypeData foodType;

    public RollState(FoodTypeData foodType) : base()
    {
        this.foodType = foodType;
    }

    public override void StartState(GameObject source, GameObject destination)
    {
        Debug.Log("Tutorial: RollState - StartState");
        // The rollable plate is a plate cell; its plate item stays locked in its holder until the
        // roll ends, so the swipe lands on the cell.
        ChangeRaycast(foodType, SlotType.Plate, true);
        this.ConfigureTutor();
    }

    private void ConfigureTutor()
    {
        string foodLocTerm = null;
        GamePlayController.Instance.DataManager.FoodTypeMap.TryGetValue(foodType, out foodLocTerm);
        string text = string.Format(LocalizationManager.GetTranslation("Tutorial_Roll"), LocalizationManager.GetTranslation(foodLocTerm));
        Tutor tutor = GamePlayController.Instance.TutorialManager.Tutor;
        tutor.ActivateTutorPerson(true);
        tutor.SetText(text);

        GameObject plate = GamePlayController.Instance.TutorialManager.tutorializedObjects.Find(obj => obj.GetComponentInChildren<RollablePlateCell>() != null);
        if (plate != null)
        {
            Vector3 position = plate.transform.position;
            tutor.AnimateDrag(position, position + new Vector3(100f, 0f, 0f));
            tutor.SetTutorPositionAccordingToPointer(plate.GetComponent<RectTransform>());
        }
    }

    /// <summary>
    /// A rollable plate reports ItemUnlocked when its roll animation ends.
    /// </summary>
    public override bool EndState(TutorialEvent tutorialEvent, GameObject source, GameObject destination)
    {
        if (tutorialEvent != TutorialEvent.ItemUnlocked)
        {
            return false;
        }

        return source.GetComponentInChildren<RollablePlateCell>() != null;
    }
}
