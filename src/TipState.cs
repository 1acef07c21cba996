/*
 * Points the tutor at the tip cell of the customer the earlier drag step served, with the
 * localized tip text, and ends on a TipTaken event.
 */
using I2.Loc;
using UnityEngine;

/// <summary>
/// Waits for a tip to be taken; input stays as the serving step before it left it.
/// </summary>
public class TipState : TutorialState
{
    public TipState() : base()
    {
    }

    public override void StartState(GameObject source, GameObject destination)
    {
        Debug.Log("Tutorial: TipState - StartState");
        this.ConfigureTutor();
    }

    private void ConfigureTutor()
    {
        Tutor tutor = GamePlayController.Instance.TutorialManager.Tutor;
        tutor.ActivateTutorPerson(true);
        tutor.SetText(LocalizationManager.GetTranslation("Tutorial_Tip"));

        // Reads DroppedOn from the DragItemState that GetPrevious returns; that object or one of
        // its children must hold a CustomerCell.
        CustomerCell customerCell = GetPrevious<DragItemState>().DroppedOn.GetComponentInChildren<CustomerCell>();
        // Both the pointer and the tutor's placement follow the TipCell, read once when the step
        // starts.
        tutor.ChangeTutorPointerPosition(customerCell.TipCell.transform.position);
        tutor.ActivateTutorPointer(true, false);
        tutor.SetTutorPositionAccordingToPointer(customerCell.TipCell.GetComponent<RectTransform>());
    }

    public override bool EndState(TutorialEvent tutorialEvent, GameObject source, GameObject destination)
    {
        return tutorialEvent == TutorialEvent.TipTaken;
    }
}
