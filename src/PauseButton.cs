/*
 * Clicking pauses the running game through the gameplay controller.
 */
using UnityEngine.Events;
using UnityEngine.SceneManagement;


public class PauseButton : ButtonType
{
    protected override void OnButtonClick()
    {
        GamePlayController.Instance.PauseTheGame();
    }
}
