/*
 * Runs the base click handling, then restarts the current level through the gameplay controller.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class RestartButton : ButtonType
{
    protected override void OnButtonClick()
    {
        base.OnButtonClick();

        GamePlayController.Instance.RestartTheLevel();
    }

}
