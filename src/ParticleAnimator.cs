/*
 * Drives a child particle effect from the game controller's static start, pause, resume and reset
 * events, subscribing only while this component is enabled. PlayAnim marks the effect active, and
 * PauseAnim clears the mark and pauses the system. Pause and reset hide the effect's GameObject
 * and resume shows it again, but only while that mark is set.
 */
using UnityEngine;

public class ParticleAnimator : MonoBehaviour
{
    private ParticleSystem particleAnimation; // One Shot
    private bool isAnimationActive;
    public bool startOnAwake;

    private void Awake()
    {
        particleAnimation = GetComponentInChildren<ParticleSystem>();
    }

    private void OnEnable()
    {
        GamePlayController.OnGameStart += StartJob;
        GamePlayController.OnGameResume += ResumeJob;
        GamePlayController.OnGamePause += PauseJob;
        GamePlayController.OnResetGameMechanics += PauseJob;
    }

    private void OnDisable()
    {
        GamePlayController.OnGameStart -= StartJob;
        GamePlayController.OnGameResume -= ResumeJob;
        GamePlayController.OnGamePause -= PauseJob;
        GamePlayController.OnResetGameMechanics -= PauseJob;
    }

    private void StartJob()
    {
        // Game start plays the effect only when startOnAwake is set; otherwise it waits for an
        // explicit PlayAnim call.
        if (startOnAwake)
        {
            particleAnimation.gameObject.SetActive(true);
            PlayAnim();
        }
    }

    private void PauseJob()
    {
        if (isAnimationActive)
        {
            particleAnimation.gameObject.SetActive(false);
        }
    }

    private void ResumeJob()
    {
        if (isAnimationActive)
        {
            particleAnimation.gameObject.SetActive(true);
        }
    }

    public void PlayAnim()
    {
        isAnimationActive = true;
        particleAnimation.Play();
    }

    public void PauseAnim()
    {
        isAnimationActive = false;
        particleAnimation.Pause();
    }
}
