using UnityEngine;

namespace Garnorex
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasInfo : MonoBehaviour
    {
        /// <summary>
        /// Holds the canvas of the last CanvasInfo to wake, and is null until one has woken.
        /// </summary>
        public static Canvas canvas;

        private void Awake()
        {
            canvas = GetComponent<Canvas>();
        }
    }
}
