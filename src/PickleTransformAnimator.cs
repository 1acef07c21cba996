using System.Collections;
using UnityEngine;

namespace Garnorex.KebabWorld
{
    /// <summary>
    /// Preparation animation of a tap station: shakes its object up and down by 10 local units, one
    /// shake every 0.3 seconds, until stopped; stopping puts it back in place.
    /// </summary>
    public class PickleTransformAnimator : MonoBehaviour
    {
        private Vector3 initialPos;

        private void Awake()
        {
            initialPos = transform.localPosition;
        }

        public void StartSpriteAnimation()
        {
            StopSpriteAnimation();
            // Started by name so that the string form of StopCoroutine can stop it.
            StartCoroutine("ShakeAnim");
        }

        public void StopSpriteAnimation()
        {
            StopCoroutine("ShakeAnim");
            transform.localPosition = initialPos;
        }

        private IEnumerator ShakeAnim()
        {
            Vector3 upPos = initialPos + new Vector3(0, 10f, 0);
            while (isActiveAndEnabled)
            {
                yield return StartCoroutine(GarnorexLerpLikePro.LerpIEnumerator(0.15f, initialPos, upPos, x => { transform.localPosition = x; }));
                yield return StartCoroutine(GarnorexLerpLikePro.LerpIEnumerator(0.15f, upPos, initialPos, x => { transform.localPosition = x; }));
            }
        }
    }
}
