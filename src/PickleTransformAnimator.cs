using System.Collections;
using UnityEngine;

namespace Garnorex.KebabWorld
{
    /// <summary>
    /// Preparation animation of a tap station: shakes its object up and down by shakeAmount local
    /// units, one shake every shakeTime * 2 seconds, until stopped; stopping puts it back in place.
    /// </summary>
    public class PickleTransformAnimator : MonoBehaviour
    {
        public float shakeAmount = 10f;
        public float shakeTime = 0.15f;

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
            Vector3 upPos = initialPos + new Vector3(0, shakeAmount, 0);
            while (isActiveAndEnabled)
            {
                yield return StartCoroutine(GarnorexLerpLikePro.LerpIEnumerator(shakeTime, initialPos, upPos, x => { transform.localPosition = x; }));
                yield return StartCoroutine(GarnorexLerpLikePro.LerpIEnumerator(shakeTime, upPos, initialPos, x => { transform.localPosition = x; }));
            }
        }
    }
}
