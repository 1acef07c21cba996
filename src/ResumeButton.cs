/*
 * After the base click handling, plays the button-press sound and resumes the paused game through
 * the gameplay controller.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ResumeButton : ButtonType
{
    protected override void OnButtonClick()
    {
        base.OnButtonClick();
        SoundManagerWwise.Instance.PlayEvent(SoundManagerWwise.ui_button_pressed);
        GamePlayController.Instance.ResumeTheGame();
    }
}
