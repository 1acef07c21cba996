/*
 * Tracks the current GameState by listening for MenuSystem's menu changes and mapping each
 * screen's object name to a state. Names it does not know leave the state unchanged.
 */
using UnityEngine;

public class GameStateManager : MonoBehaviour
{
    public static GameStateManager Instance;

    private GameState currentGameState;

    public GameState CurrentGameState { get => currentGameState; set => currentGameState = value; }

    void Awake()
    {
        // Only the first instance is stored; later ones stay alive and still subscribe to menu
        // changes.
        if (!Instance)
        {
            Instance = this;
        }
    }

    private void OnEnable()
    {
        // Paired with the removal in OnDisable, so a disabled or destroyed manager stops receiving
        // menu events.
        MenuSystem.OnMenuChange += OnMenuChange;
    }

    private void OnDisable()
    {
        MenuSystem.OnMenuChange -= OnMenuChange;
    }

    void OnMenuChange(MenuScreen screen)
    {
        // Matches the screen object's name exactly: "MainMenu(LevelMenu)" and "UpgradeMenu" both
        // give InGameMenu, and a renamed screen no longer changes the state.
        switch (screen.name)
        {
            case "MapsMenu":
                currentGameState = GameState.InMainMenu;
                break;
            case "MainMenu(LevelMenu)":
            case "UpgradeMenu":
                currentGameState = GameState.InGameMenu;
                break;
            case "GameMenu":
                currentGameState = GameState.InGame;
                break;
            case "PauseMenu":
                currentGameState = GameState.Paused;
                break;
            case "LevelUpPopupMenu":
                currentGameState = GameState.LevelPopUpMenu;
                break;
            case "RestartMenu":
                currentGameState = GameState.GameIsFinished;
                break;
        }
    }
}
