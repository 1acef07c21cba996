/// <summary>
/// Events passed to the tutorial manager's UpdateState and checked by each state's EndState.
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
