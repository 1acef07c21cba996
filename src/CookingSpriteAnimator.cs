/*
 * Pulses a UI Image between transparent and white. Awake hides it, StartSpriteAnimation restarts a
 * looping fade coroutine, and StopSpriteAnimation stops the coroutine and deactivates the image's
 * object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CookingSpriteAnimator : MonoBehaviour {

    private Image imageOfTheItem;
    /// <summary>
    /// White with zero alpha, so the lerp to Color.white changes only the alpha.
    /// </summary>
    private Color32 alphaZeroColor = new Color32 (255, 255, 255, 0);

    void Awake () {
        imageOfTheItem = GetComponent<Image> ();
        imageOfTheItem.color = alphaZeroColor;
        imageOfTheItem.gameObject.SetActive (false);
    }
    public void StartSpriteAnimation () {
        if (imageOfTheItem != null) {
            // Stopping first means a second start never leaves two fade loops running on the same
            // image.
            StopSpriteAnimation ();
            imageOfTheItem.gameObject.SetActive (true);
            // The coroutine is started by its name string so that StopCoroutine with the same name
            // can stop it.
            StartCoroutine ("CookingTheFoodAnim");
        }
    }

    public void StopSpriteAnimation () {
        if (imageOfTheItem != null) {
            StopCoroutine ("CookingTheFoodAnim");
            imageOfTheItem.gameObject.SetActive (false);
        }
    }

    IEnumerator CookingTheFoodAnim () {
        imageOfTheItem.color = alphaZeroColor;
        yield return null;
        // The loop ends once this component or the image is disabled. Each cycle takes about 1.6
        // s: a 0.6 s fade in, a 0.2 s hold, a 0.6 s fade out and a 0.2 s pause.
        while (isActiveAndEnabled && imageOfTheItem.isActiveAndEnabled) {
            yield return StartCoroutine (GarnorexLerpLikePro.LerpIEnumerator (0.6f, alphaZeroColor, Color.white, x => { imageOfTheItem.color = x; }));
            yield return new WaitForSeconds (0.2f);
            yield return StartCoroutine (GarnorexLerpLikePro.LerpIEnumerator (0.6f, Color.white, alphaZeroColor, x => { imageOfTheItem.color = x; }));
            yield return new WaitForSeconds (0.2f);
        }
    }
}
