/*
 * Floating text on a RectTransform. Awake records the starting anchored position and a target 140
 * units above it. OnEnable starts an endless bobbing coroutine between the two positions, and
 * OnDisable stops it. StartCloseCallEffect shows the text prefixed with a minus, tweens it 120
 * units up while fading its alpha to zero, then puts it back at the start and hides the text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using SimpleTween;

public class UpAndDownText : MonoBehaviour
{
    private Text activeText;
    private RectTransform activeRectTransform;
    Color tempColor;
    Vector2 tempVector;

    Vector2 initialLoc;
    Vector2 targetLoc;

    private Coroutine swingerRoutine;

    public Text ActiveText
    {
        get { return activeText; }
        set { activeText = value; }
    }
    public RectTransform ActiveRectTransform
    {
        get { return activeRectTransform; }
        set { activeRectTransform = value; }
    }

    private void Awake()
    {        
        activeRectTransform = GetComponent<RectTransform>();
        activeText = GetComponentInChildren<Text>();

        initialLoc = activeRectTransform.anchoredPosition;
        targetLoc = new Vector2(initialLoc.x, initialLoc.y + 140f);
    }

    private void OnEnable()
    {
        //Reset position
        this.GetComponent<RectTransform>().position = initialLoc;
        swingerRoutine = StartCoroutine(ObjectSwinger(GetComponent<RectTransform>(), 2f));
    }

    private void OnDisable()
    {
        if (swingerRoutine != null)
        {
            StopCoroutine(swingerRoutine);
            swingerRoutine = null;
        }
    }

    private IEnumerator ObjectSwinger(RectTransform myObject, float actionTime)
    {
        float elapsedTime = 0;
        //Reset
        myObject.anchoredPosition = initialLoc;

        while (true)
        {
            elapsedTime = 0; // reset the time counter

            while (elapsedTime < actionTime)
            {
                if (elapsedTime < actionTime / 2f)
                {
                    // Each frame the Lerp covers a fraction of the remaining distance rather than
                    // following a fixed path. The fraction is elapsedTime/2, up to 0.5, on the way
                    // down and elapsedTime/6, about 0.17 to 0.33, on the way up, so the descent
                    // settles faster.
                    myObject.anchoredPosition = Vector2.Lerp(myObject.anchoredPosition, initialLoc, elapsedTime / 2f);
                }
                else
                {
                    myObject.anchoredPosition = Vector2.Lerp(myObject.anchoredPosition, targetLoc, elapsedTime / 6f);
                }
                elapsedTime += Time.deltaTime;
                yield return null;
            }

            elapsedTime = 0;
        }
    }

    public void StartCloseCallEffect(string text)
    {
        this.ActiveText.enabled = true;
        this.ActiveText.color = Color.white;
        this.ActiveText.text = "-" + text;

        tempVector = initialLoc;
        tempVector.y += 120f;

        SimpleTweener.AddTween(() => this.ActiveRectTransform.anchoredPosition,
           x => this.ActiveRectTransform.anchoredPosition = x, tempVector,
           1f).Ease(Easing.EaseOut);

        tempColor = this.ActiveText.color;
        tempColor.a = 0f;
        SimpleTweener.AddTween(() => this.ActiveText.color,
           x => this.ActiveText.color = x, tempColor,
           1.2f).Ease(Easing.EaseIn).OnCompleted(() =>
            {
                // The snap back waits for the 1.2 s fade, which outlasts the 1 s move tween, so
                // the upward move has already finished.
                this.GetComponent<RectTransform>().anchoredPosition = initialLoc;
                this.ActiveText.enabled = false;
            });
    }
}
