using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the scripted tutorial of a level: it starts each step of the chain that TutorialStateList
/// holds for the level, hands every reported event to the running step and moves on when the step
/// is done. While a chain runs, only the objects the step teaches take input.
/// </summary>
public class GameTutorialManager : MonoBehaviour
{
    public delegate void TutorializeEvent(FoodTypeData foodType, SlotType slotType, bool condition);

    /// <summary>
    /// Items and cells listen to this: with condition true the matching food and slot take input
    /// and every other one is locked; with condition false the other way round.
    /// </summary>
    public static event TutorializeEvent OnTutorialize;

    /// <summary>
    /// The objects that answered the last OnTutorialize as the taught ones; a step points at them.
    /// </summary>
    public List<GameObject> tutorializedObjects = new List<GameObject>();

    private Tutor tutor;
    private TutorialState currentState;
    private bool isTutorialActive;
    private bool isGarbageTutorial;

    #region Accessors

    public bool IsTutorialActive { get { return isTutorialActive; } }

    public Tutor Tutor { get { return tutor; } }

    #endregion

    #region UnityMethods

    private void Awake()
    {
        tutor = GetComponentInChildren<Tutor>(true);
    }

    private void OnEnable()
    {
        GamePlayController.OnResetGameMechanics += EndTutorial;
    }

    private void OnDisable()
    {
        GamePlayController.OnResetGameMechanics -= EndTutorial;
    }

    #endregion

    public static void ChangeRaycastAll(FoodTypeData foodType, SlotType slotType, bool condition)
    {
        if (OnTutorialize != null)
        {
            OnTutorialize(foodType, slotType, condition);
        }
    }

    /// <summary>
    /// Ends a chain still running and takes the chain of the level just started. Level IDs are
    /// 0-based and the keys 1-based, so level ID 0 of map 1 reads "01_01". A level without a chain
    /// leaves nothing to start.
    /// </summary>
    public void Init()
    {
        EndTutorial();
        currentState = TutorialStateList.GetState(GamePlayController.Instance.mapID, GamePlayController.Instance.LastPlayedLevelID + 1);
        isGarbageTutorial = false;
    }

    public void StartTutorial()
    {
        if (currentState != null)
        {
            isTutorialActive = true;
            tutor.ActivateTheTutorial(true);
            StartCurrentState(null, null);
        }
    }

    /// <summary>
    /// Teaches the bin once per save: called when an item burns. Does nothing while another chain
    /// runs, so a later burn starts it instead.
    /// </summary>
    public void StartGarbageTutorial(GameObject burnedItem)
    {
        if (!isTutorialActive && !SaveManager.GetIsGarbageTutorialCompleted())
        {
            currentState = TutorialStateList.GetState("GARBAGE");
            isGarbageTutorial = true;
            isTutorialActive = true;
            tutor.ActivateTheTutorial(true);
            StartCurrentState(burnedItem, GamePlayController.Instance.GarbageCell.RootTransform.gameObject);
        }
    }

    /// <summary>
    /// Called by the game on every drop, unlock, tap, swipe and tip, with or without a running
    /// chain. The step that ends gets its successor started with the same objects.
    /// </summary>
    public void UpdateState(TutorialEvent tutorialEvent, GameObject source, GameObject destination = null)
    {
        if (isTutorialActive && currentState.EndState(tutorialEvent, source, destination))
        {
            currentState = currentState.NextState;
            if (currentState != null)
            {
                StartCurrentState(source, destination);
            }
            else
            {
                if (isGarbageTutorial)
                {
                    SaveManager.SetIsGarbageTutorialCompleted(true);
                }
                EndTutorial();
            }
        }
    }

    private void StartCurrentState(GameObject source, GameObject destination)
    {
        // Each step fills the list again through its own OnTutorialize call.
        tutorializedObjects.Clear();
        tutor.Deactivate();
        currentState.StartState(source, destination);
    }

    /// <summary>
    /// Ends the running chain, at its last step or when the level is reset, and gives input back
    /// to every item and cell: no food is Garbage/_0 and no drop cell has the tap-station slot
    /// type, so the false condition unlocks all of them.
    /// </summary>
    private void EndTutorial()
    {
        if (isTutorialActive)
        {
            isTutorialActive = false;
            currentState = null;
            tutorializedObjects.Clear();
            tutor.Deactivate();
            tutor.ActivateTheTutorial(false);
            ChangeRaycastAll(FoodTypeData.Create(FoodType_Part1.Garbage, FoodType_Part2._0), SlotType.OneTapCell, false);
        }
    }
}
