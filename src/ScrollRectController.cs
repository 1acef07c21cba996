using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls the vertical upgrade list so a given button comes into view.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ScrollRectController : MonoBehaviour
{
    /// <summary>
    /// Moves the list over 0.3 s to the button at index out of count, from the top (index 0,
    /// position 1) to the bottom (index count - 1, position 0); e.g. index 2 of 5 gives 0.5.
    /// </summary>
    public IEnumerator SnapToIndexAnim(int index, int count)
    {
        ScrollRect scrollRect = GetComponent<ScrollRect>();
        float start = scrollRect.verticalNormalizedPosition;
        float target = count > 1 ? 1f - (float)index / (count - 1) : 1f;
        float elapsed = 0f;
        while (elapsed < 0.3f)
        {
            scrollRect.verticalNormalizedPosition = Mathf.Lerp(start, target, elapsed / 0.3f);
            yield return null;
            elapsed += Time.unscaledDeltaTime;
        }
        scrollRect.verticalNormalizedPosition = target;
    }
}
