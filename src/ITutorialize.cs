/// <summary>
/// Implemented by everything a tutorial step locks or unlocks: GameTutorialManager.OnTutorialize
/// calls it with the food and slot type the step teaches.
/// </summary>
public interface ITutorialize
{
    /// <summary>
    /// condition is true when the step starts and false when it ends.
    /// </summary>
    void StartOrEndTutorial(FoodTypeData foodType, SlotType slotType, bool condition);
}
