using System.Collections;
using UnityEngine;

/// <summary>
/// One screen of a MenuSystem. Show and Hide fade its CanvasGroup on unscaled time, because the
/// pause menu is shown after Time.timeScale has been set to zero.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class MenuScreen : MonoBehaviour
{
    public enum TransitionDirection { Forward, Back }

    /// <summary>
    /// When false, MenuSystem ignores the back key while this screen is on top.
    /// </summary>
    [SerializeField]
    private bool backButtonEnabled = true;

    private CanvasGroup canvasGroup;
    private Coroutine transition;

    public bool BackButtonEnabled { get => backButtonEnabled; set => backButtonEnabled = value; }

    protected virtual void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public virtual void OnShow()
    {
    }

    public void Show(float fade, TransitionDirection direction, Callback callback)
    {
        gameObject.SetActive(true);
        if (transition != null)
            StopCoroutine(transition);
        transition = StartCoroutine(Fade(0f, 1f, fade, delegate
        {
            canvasGroup.interactable = true;
            OnShow();
            callback();
        }));
    }

    public void Hide(float fade, TransitionDirection direction, Callback callback)
    {
        if (transition != null)
            StopCoroutine(transition);
        canvasGroup.interactable = false;
        transition = StartCoroutine(Fade(canvasGroup.alpha, 0f, fade, delegate
        {
            gameObject.SetActive(false);
            if (callback != null)
                callback();
        }));
    }

    IEnumerator Fade(float from, float to, float duration, Callback onDone)
    {
        float elapsed = 0f;
        while (elapsed < duration)
        {
            canvasGroup.alpha = Mathf.Lerp(from, to, elapsed / duration);
            yield return null;
            elapsed += Time.unscaledDeltaTime;
        }
        canvasGroup.alpha = to;
        transition = null;
        onDone();
    }
}
