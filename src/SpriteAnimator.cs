/*
 * Cycles a UI Image on this GameObject through sprites at frameRate frames per second in a
 * coroutine; stopping puts the first sprite back. StartSpriteAnimation stops any running cycle
 * first, so at most one coroutine runs per component, and both public calls do nothing when no
 * Image was found.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnimator : MonoBehaviour
{
    public Sprite[] sprites = new Sprite[0];
    /// <summary>
    /// Frames per second; 10 shows each sprite for 0.1 s.
    /// </summary>
    public float frameRate = 10f;

    private Image image;
    private Coroutine animationRoutine;

    /// <summary>
    /// Subclasses overriding Awake must call this, or image stays null and nothing animates.
    /// </summary>
    protected virtual void Awake()
    {
        image = GetComponent<Image>();
    }

    public void StartSpriteAnimation()
    {
        if (image != null)
        {
            StopSpriteAnimation();
            animationRoutine = StartCoroutine(AnimateSprites());
        }
    }

    public void StopSpriteAnimation()
    {
        if (image != null)
        {
            if (animationRoutine != null)
            {
                StopCoroutine(animationRoutine);
                animationRoutine = null;
            }

            if (sprites.Length > 0)
            {
                image.sprite = sprites[0];
            }
        }
    }

    private IEnumerator AnimateSprites()
    {
        int index = 0;
        // The length is re-read each frame, so an array emptied while running ends the loop.
        while (sprites.Length > 0)
        {
            image.sprite = sprites[index];
            yield return new WaitForSeconds(1f / frameRate);
            // Wraps after the last sprite; with three sprites the order is 0, 1, 2, 0, 1.
            index = (index + 1) % sprites.Length;
        }
    }
}
