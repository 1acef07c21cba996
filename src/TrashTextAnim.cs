using SimpleTween;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Penalty text next to the bin: shows "-amount", rises by moveUpValue over 1 s while fading out
/// over 1.2 s, then hides and goes back to its place.
/// </summary>
public class TrashTextAnim : MonoBehaviour
{
    private Text activeText;
    private RectTransform activeRectTransform;
    private Color tempColor;
    private Vector2 tempVector;
    private Vector2 initialLoc;

    public Color currentColor = Color.red;
    public int moveUpValue = 120;

    private void Awake()
    {
        activeRectTransform = GetComponent<RectTransform>();
        activeText = GetComponentInChildren<Text>();
        activeText.enabled = false;
        initialLoc = activeRectTransform.anchoredPosition;
    }

    public void StartCloseCallEffect(string text)
    {
        activeText.enabled = true;
        activeText.color = currentColor;
        activeText.text = "-" + text;
        // Measured from the start position, so a second penalty rises to the same height.
        tempVector = initialLoc;
        tempVector.y += moveUpValue;
        SimpleTweener.AddTween(() => activeRectTransform.anchoredPosition, value => activeRectTransform.anchoredPosition = value, tempVector, 1f)
            .Ease(Easing.EaseOut);
        tempColor = activeText.color;
        tempColor.a = 0;
        SimpleTweener.AddTween(() => activeText.color, value => activeText.color = value, tempColor, 1.2f)
            .Ease(Easing.EaseIn).OnCompleted(() =>
            {
                activeRectTransform.anchoredPosition = initialLoc;
                activeText.enabled = false;
            });
    }
}
