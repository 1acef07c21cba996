/*
 * Shows a floating text that rises and fades out, then hides and returns to its start.
 * StartCloseCallEffect tweens the anchored position for 1 s and the alpha for 1.2 s, and a counter
 * lets only the latest call's completion reset the text.
 */
using SimpleTween;
using UnityEngine;
using UnityEngine.UI;

public class CopyTextAnim : MonoBehaviour {
    private Text activeText;
    private RectTransform activeRectTransform;
    private Color tempColor;
    private Vector2 tempVector;
    /// <summary>
    /// Captured once in Awake, so every effect aims at the same target whatever position an
    /// interrupted tween left behind.
    /// </summary>
    private Vector2 initialLoc;
    private int effectCount;

    public Color currentColor;
    public int moveUpValue;
    public Text ActiveText { get => activeText; set => activeText = value; }
    public RectTransform ActiveRectTransform { get => activeRectTransform; set => activeRectTransform = value; }

    void Awake () {
        activeRectTransform = GetComponent<RectTransform> ();
        activeText = GetComponentInChildren<Text> ();
        activeText.enabled = false;
        initialLoc = activeRectTransform.anchoredPosition;
    }

    public void StartCloseCallEffect (string text) {
        activeText.enabled = true;
        // Resetting to currentColor restores the alpha that the previous fade removed.
        activeText.color = currentColor;
        activeText.text = text;
        // The target is always initialLoc raised by moveUpValue, for example y 0 with moveUpValue
        // 50 gives y 50. The tween starts from wherever the text currently is.
        tempVector = initialLoc;
        tempVector.y += moveUpValue;
        SimpleTweener.AddTween (() => activeRectTransform.anchoredPosition, value => activeRectTransform.anchoredPosition = value, tempVector, 1f)
            .Ease (Easing.EaseOut);
        tempColor = activeText.color;
        tempColor.a = 0;
        int effect = ++effectCount;
        SimpleTweener.AddTween (() => activeText.color, value => activeText.color = value, tempColor, 1.2f)
            .Ease (Easing.EaseIn).OnCompleted (() => {
                // Runs after the fade, which outlasts the 1 s move, so the text snaps back only
                // once it is invisible; an effect started since then keeps it.
                if (effect != effectCount) return;
                GetComponent<RectTransform> ().anchoredPosition = initialLoc;
                activeText.enabled = false;
            });
    }
}
