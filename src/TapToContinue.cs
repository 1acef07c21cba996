using UnityEngine;
using UnityEngine.EventSystems;

namespace RalveRo.Scene
{
    /// <summary>
    /// Full-screen prompt under the Tutor. While it is shown it takes every tap, and a tap tells
    /// the tutorial that the player wants to go on.
    /// </summary>
    public class TapToContinue : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.TappedToContinue, gameObject);
        }
    }
}
