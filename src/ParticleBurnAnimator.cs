/*
 * Controls a particle effect on this same GameObject in response to the game controller's start,
 * pause, resume and reset events. It subscribes in Start and unsubscribes in OnDestroy, so the
 * handlers stay subscribed while the object is inactive. That is what lets start or resume
 * re-activate the object after pause or reset has deactivated it. Play and stop also keep an
 * activity flag.
 */
using UnityEngine;

public class ParticleBurnAnimator : MonoBehaviour
{
    private ParticleSystem burnAnimation; // Repeated One and More Shot
    private bool isAnimationActive;

    private void Awake()
    {
        burnAnimation = GetComponent<ParticleSystem>();
    }

    private void Start()
    {
        GamePlayController.OnGameStart += StartJob;
        GamePlayController.OnGameResume += ResumeJob;
        GamePlayController.OnGamePause += PauseJob;
        GamePlayController.OnResetGameMechanics += PauseJob;
    }

    private void OnDestroy()
    {
        GamePlayController.OnGameStart -= StartJob;
        GamePlayController.OnGameResume -= ResumeJob;
        GamePlayController.OnGamePause -= PauseJob;
        GamePlayController.OnResetGameMechanics -= PauseJob;
    }

    public void StartJob()
    {
        // The system is fetched again when the field is still null, so a call arriving before
        // Awake's lookup still finds it.
        if (burnAnimation == null)
        {
            burnAnimation = GetComponent<ParticleSystem>();
        }

        burnAnimation.gameObject.SetActive(true);
        PlayAnim();
    }

    private void PauseJob()
    {
        if (burnAnimation != null)
        {
            burnAnimation.gameObject.SetActive(false);
        }
    }

    private void ResumeJob()
    {
        if (burnAnimation != null)
        {
            burnAnimation.gameObject.SetActive(true);
        }
    }

    public void PlayAnim()
    {
        if (burnAnimation != null)
        {
            isAnimationActive = true;
            burnAnimation.Play();
        }
    }

    public void StopAnim()
    {
        if (burnAnimation != null)
        {
            isAnimationActive = false;
            burnAnimation.Stop();
        }
    }
}
