using I2.Loc;
using UnityEngine;

/// <summary>
/// Started with the burnt item as source and the bin as destination.
/// </summary>
public class DisposeState : TutorialState
{
    public DisposeState() : base()
    {
    }

    public override void StartState(GameObject source, GameObject destination)
    {
        Debug.Log("Tutorial: DisposeState - StartState");
        // Items keep their first food type when they burn, so that type unlocks the burnt item.
        DragAndDropItem burnedItem = source.GetComponentInChildren<DragAndDropItem>();
        Cell garbageCell = destination.GetComponentInChildren<Cell>();
        ChangeRaycast(burnedItem.initialFoodTypeID, garbageCell.slotType, true);
        this.ConfigureTutor(source, destination);
    }

    private void ConfigureTutor(GameObject source, GameObject destination)
    {
        Tutor tutor = GamePlayController.Instance.TutorialManager.Tutor;
        tutor.ActivateTutorPerson(true);
        tutor.SetText(LocalizationManager.GetTranslation("Tutorial_Dispose"));
        tutor.AnimateDrag(source.transform.position, destination.transform.position);
        tutor.SetTutorPositionAccordingToPointer(source.GetComponent<RectTransform>(), destination.GetComponent<RectTransform>());
    }

    public override bool EndState(TutorialEvent tutorialEvent, GameObject source, GameObject destination)
    {
        if (tutorialEvent != TutorialEvent.ItemDropped)
        {
            return false;
        }

        return destination.GetComponentInChildren<GarbageCell>() != null;
    }
}
