/*
 * Any click on this object reports TappedToContinue to the tutorial manager, with this GameObject
 * as source.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace RalveRo.Scene
{
    public class TapToContinue : MonoBehaviour, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
            GamePlayController.Instance.TutorialManager.UpdateState(TutorialEvent.TappedToContinue, gameObject);
        }
    }
}
