/*
 * Bobs this object 10 units up in local space and back down, 0.15 s each way, while it stays
 * active and enabled. Stopping puts it back at the local position read in Awake.
 */
using System.Collections;
using UnityEngine;

namespace Garnorex.KebabWorld
{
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
            // StopSpriteAnimation runs first, so a second start never stacks two shake loops.
            StartCoroutine("ShakeAnim");
        }

        public void StopSpriteAnimation()
        {
            // All: the lerp the shake is waiting on runs as a coroutine of its own and would go on moving it.
            StopAllCoroutines();
            transform.localPosition = initialPos;
        }

        private IEnumerator ShakeAnim()
        {
            Vector3 upPos = initialPos + new Vector3(0, 10f, 0);
            // Checked only between round trips, so disabling just the component lets the current
            // up-and-down cycle finish before the loop exits.
            while (isActiveAndEnabled)
            {
                yield return StartCoroutine(GarnorexLerpLikePro.LerpIEnumerator(0.15f, initialPos, upPos, x => { transform.localPosition = x; }));
                yield return StartCoroutine(GarnorexLerpLikePro.LerpIEnumerator(0.15f, upPos, initialPos, x => { transform.localPosition = x; }));
            }
        }
    }
}
