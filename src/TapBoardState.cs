using I2.Loc;
using UnityEngine;

/// <summary>
/// Tutorial step that waits until the player has tapped the item on the tap board until it is
/// done and released.
/// </summary>
public class TapBoardState : TutorialState
{
    public TapBoardState() : base()
    {
    }

    public override void StartState(GameObject source, GameObject destination)
    {
        Debug.Log("Tutorial: TapBoardState - StartState");
        // No item is Garbage/_0, so only the tap boards take input; the item on a board is locked
        // and the taps land on the board.
        ChangeRaycast(FoodTypeData.Create(FoodType_Part1.Garbage, FoodType_Part2._0), SlotType.TapBoard_0, true);
        this.ConfigureTutor();
    }

    private void ConfigureTutor()
    {
        Tutor tutor = GamePlayController.Instance.TutorialManager.Tutor;
        tutor.ActivateTutorPerson(true);
        tutor.SetText(LocalizationManager.GetTranslation("Tutorial_TapBoard"));

        GameObject board = GamePlayController.Instance.TutorialManager.tutorializedObjects.Find(obj => obj.GetComponentInChildren<TapBoardCell>() != null);
        if (board != null)
        {
            tutor.ChangeTutorPointerPosition(board.transform.position);
            tutor.ActivateTutorPointer(true, false);
            tutor.SetTutorPositionAccordingToPointer(board.GetComponent<RectTransform>());
        }
    }

    public override bool EndState(TutorialEvent tutorialEvent, GameObject source, GameObject destination)
    {
        if (tutorialEvent != TutorialEvent.ItemUnlocked || destination == null)
        {
            return false;
        }

        return destination.GetComponentInChildren<TapBoardCell>() != null;
    }
}
