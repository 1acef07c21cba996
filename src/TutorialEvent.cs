/// <summary>
/// What the game reports to GameTutorialManager.UpdateState; each tutorial step waits for one of
/// these.
/// </summary>
public enum TutorialEvent
{
    ItemDropped,
    ItemUnlocked,
    CellTapped,
    Swiped,
    TipTaken,
    TappedToContinue
}
