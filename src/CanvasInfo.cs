using UnityEngine;

namespace Garnorex
{
    /// <summary>
    /// Put on the game canvas: makes it the canvas dragged items move on (CanvasInfo.canvas).
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class CanvasInfo : MonoBehaviour
    {
        public static Canvas canvas;

        private void Awake()
        {
            canvas = GetComponent<Canvas>();
        }
    }
}
