using UnityEngine;
using UnityEngine.EventSystems;

namespace Garnorex.KebabWorld
{
    /// <summary>
    /// Swipe area over the doner machine. A press dragged at least 50 screen pixels down cuts, left
    /// turns the meat; one gesture per press.
    /// </summary>
    public class SwipeListener : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
    {
        private DonerMachine donerMachine;
        private Vector2 swipeBeginPosition;
        private bool isSwiping;

        private void Awake()
        {
            donerMachine = GetComponentInParent<DonerMachine>();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            isSwiping = true;
            swipeBeginPosition = eventData.position;
        }

        public void OnDrag(PointerEventData eventData)
        {
            CheckTheSwipe(eventData.position);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            CheckTheSwipe(eventData.position);
            isSwiping = false;
        }

        private void CheckTheSwipe(Vector2 pointerPosition)
        {
            if (!isSwiping)
            {
                return;
            }

            Vector2 delta = pointerPosition - swipeBeginPosition;
            // Screen y grows upward, so a downward swipe has a negative y; the larger axis decides.
            if (-delta.y >= 50f && -delta.y >= Mathf.Abs(delta.x))
            {
                isSwiping = false;
                donerMachine.OnSwipeCut();
            }
            else if (-delta.x >= 50f && -delta.x > Mathf.Abs(delta.y))
            {
                isSwiping = false;
                donerMachine.OnSwipeTurn();
            }
        }
    }
}
