public interface ITutorialize
{
    /// <summary>
    /// condition is true when the step starts and false when it ends.
    /// </summary>
    void StartOrEndTutorial(FoodTypeData foodType, SlotType slotType, bool condition);
}
