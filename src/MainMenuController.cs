/*
 * Plays menu music and marks the game state as main menu at start.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{
    void Start()
    {
        PlayMenuMusic();
        GameStateManager.Instance.CurrentGameState = GameState.InMainMenu;
    }

    void PlayMenuMusic()
    {
        SoundManagerWwise.Instance.PlayLevelMusic(0);
    }

}
