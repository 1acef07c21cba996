using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Garnorex.KebabWorld
{
    /// <summary>
    /// Preparation animation of a tap station: plays frames on its Image at frameRate frames a
    /// second, round and round, until stopped; stopping shows its first picture again.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class LavasAnimator : MonoBehaviour
    {
        public Sprite[] frames = new Sprite[0];
        public float frameRate = 10f;

        private Image imageOfTheAnimation;
        private Sprite initialSprite;

        private void Awake()
        {
            imageOfTheAnimation = GetComponent<Image>();
            initialSprite = imageOfTheAnimation.sprite;
        }

        public void StartSpriteAnimation()
        {
            StopSpriteAnimation();
            StartCoroutine("FrameAnim");
        }

        public void StopSpriteAnimation()
        {
            StopCoroutine("FrameAnim");
            imageOfTheAnimation.sprite = initialSprite;
        }

        private IEnumerator FrameAnim()
        {
            int frameIndex = 0;
            while (isActiveAndEnabled && frames.Length > 0)
            {
                imageOfTheAnimation.sprite = frames[frameIndex];
                frameIndex = (frameIndex + 1) % frames.Length;
                yield return new WaitForSeconds(1 / frameRate);
            }
        }
    }
}
