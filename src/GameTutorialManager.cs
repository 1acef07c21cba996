using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a level's tutorial chain from TutorialStateList step by step. While a chain runs, only the
/// objects the running step teaches take input.
/// </summary>
public class GameTutorialManager : MonoBehaviour
{
    public delegate void TutorializeEvent(FoodTypeData foodType, SlotType slotType, bool condition);

    /// <summary>
    /// Items and cells listen to this: with condition true the matching food and slot take input
    /// and every other one is locked; with condition false the other way round.
    /// </summary>
    public static event TutorializeEvent OnTutorialize;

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
    /// Level IDs are 0-based and the chain keys 1-based, so level ID 0 of map 1 reads "01_01".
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
    /// No food is Garbage/_0 and no drop cell has the OneTapCell slot type, so the false condition
    /// gives input back to every item and cell.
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
