/*
 * On Start, snaps the attached RectTransform's anchored position to startPosition, then tweens it
 * to finalPosition over duration via SimpleTweener.
 */
using UnityEngine;

using SimpleTween;

public class AnimateRectTransform : MonoBehaviour
{
   public Vector2 startPosition;
   public Vector2 finalPosition;
   public float duration;

   void Start()
   {
      GetComponent<RectTransform>().anchoredPosition = startPosition;
      SimpleTweener.AddTween(() => this.GetComponent<RectTransform>().anchoredPosition,
          p => this.GetComponent<RectTransform>().anchoredPosition = p,finalPosition, duration);
   }
}
