/// <summary>
/// Coarse game phases, set by GameStateManager from menu screen names.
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
