using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class ScrollRectController : MonoBehaviour
{
    /// <summary>
    /// Over 0.3 s, index 0 of count goes to the top (position 1) and index count - 1 to the bottom (0).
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
