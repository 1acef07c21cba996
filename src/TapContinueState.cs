/*
 * Builds the tutor's message from localized terms: the closing term when no foods are given,
 * otherwise the intro term filled with the foods' translated names. The tutor person, text and
 * tap-to-continue object are then shown, and the first TappedToContinue event ends the step
 * whatever its source or destination.
 */
using I2.Loc;
using UnityEngine;

/// <summary>
/// Tutorial step that introduces the given foods, or closes the tutorial when none is given, and
/// waits until the player taps to continue.
/// </summary>
public class TapContinueState : TutorialState
{
    private FoodTypeData[] foodTypes;

    /// <summary>
    /// With params a call with no foods gives an empty array, which selects the closing text.
    /// </summary>
    public TapContinueState(params FoodTypeData[] foodTypes) : base()
    {
        this.foodTypes = foodTypes;
    }

    public override void StartState(GameObject source, GameObject destination)
    {
        Debug.Log("Tutorial: TapContinueState - StartState");
        this.ConfigureTutor();
    }

    private void ConfigureTutor()
    {
        string text = string.Empty;
        if (foodTypes.Length == 0) {
            text = LocalizationManager.GetTranslation("Tutorial_TapContinue_End");
        } else {
            string[] foodNames = new string[foodTypes.Length];
            for (int i = 0; i < foodTypes.Length; i++) {
                string foodLocTerm = null;
                // A food missing from the map leaves its term null.
                GamePlayController.Instance.DataManager.FoodTypeMap.TryGetValue(foodTypes[i], out foodLocTerm);
                foodNames[i] = LocalizationManager.GetTranslation(foodLocTerm);
            }
            // Two foods fill the intro's {0} placeholder as "A, B", joined by a comma and space.
            text = string.Format(LocalizationManager.GetTranslation("Tutorial_TapContinue_Intro"), string.Join(", ", foodNames));
        }
        Tutor tutor = GamePlayController.Instance.TutorialManager.Tutor;
        tutor.ActivateTutorPerson(true);
        tutor.SetText(text);
        tutor.ActivateTheTapToContinueObj(true);
    }

    public override bool EndState(TutorialEvent tutorialEvent, GameObject source, GameObject destination)
    {
        return tutorialEvent == TutorialEvent.TappedToContinue;
    }
}
