/// <summary>
/// Where the player is, as the back key reads it: each state picks what Escape does in MenuSystem.
/// </summary>
public enum GameState
{
    InMainMenu,
    InGameMenu,
    InGame,
    Paused,
    LevelPopUpMenu,
    GameIsFinished
}
