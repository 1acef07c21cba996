// Part of the plain stand-in for the Unity engine: UnityEngine.EventSystems. Raycasts hit the UI Graphics by their
// world (screen) rects; PointerInput is the host's pointer, dispatching down/drag/up/click as Unity's input module does.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components.</summary>
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    /// <summary>One pointer's state during a press.</summary>
    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public InputButton button { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
        public bool dragging { get; set; }
        public bool eligibleForClick { get; set; }
    }

    /// <summary>A raycast hit.</summary>
    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    /// <summary>The UI event system: raycasts against the scene's Graphics. current is always available.</summary>
    public class EventSystem : UIBehaviour
    {
        static EventSystem current_;

        /// <summary>Pixels a pointer must move after the press before a drag begins (Unity's default).</summary>
        public int pixelDragThreshold { get; set; } = 10;

        public static EventSystem current
        {
            get
            {
                if (IsNull(current_))
                {
                    current_ = FindObjectOfType<EventSystem>();
                    if (IsNull(current_))
                    {
                        Engine.buildingAsset++;
                        try { current_ = new GameObject("EventSystem").AddComponent<EventSystem>(); }
                        finally { Engine.buildingAsset--; }
                    }
                }
                return current_;
            }
            set { current_ = value; }
        }

        /// <summary>The active, enabled Graphics with raycastTarget on whose world rect holds the position, topmost first.</summary>
        public void RaycastAll(PointerEventData eventDataCurrentPosition, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            List<Graphic> drawn = new List<Graphic>();
            foreach (GameObject root in Engine.Roots()) CollectGraphics(root, drawn);
            Vector2 p = eventDataCurrentPosition.position;
            for (int i = drawn.Count - 1; i >= 0; i--)
            {
                Graphic g = drawn[i];
                RectTransform rt = g.transform as RectTransform;
                if (rt == null || !rt.ContainsWorldPoint(p)) continue;
                raycastResults.Add(new RaycastResult { gameObject = g.gameObject });
            }
        }

        static void CollectGraphics(GameObject go, List<Graphic> into)
        {
            if (!go.IsLive) return;
            foreach (Component c in go.components)
            {
                if (c is Graphic g && g.isActiveAndEnabled && g.raycastTarget) into.Add(g);
            }
            foreach (Transform child in go.transform.children) CollectGraphics(child.gameObject, into);
        }

        internal static void ResetStatics()
        {
            current_ = null;
            PointerInput.Reset();
        }
    }

    /// <summary>Dispatch of pointer events to the handler interfaces, as Unity's ExecuteEvents does.</summary>
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null) return false;
            bool any = false;
            foreach (Component c in target.components.ToArray())
            {
                if (!(c is T handler)) continue;
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                try
                {
                    functor(handler, eventData);
                }
                catch (System.Exception e)
                {
                    Engine.Report(e);
                }
                any = true;
            }
            return any;
        }

        /// <summary>The object itself or its nearest parent with an active handler of T.</summary>
        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.m_Parent)
            {
                foreach (Component c in t.gameObject.components)
                {
                    if (c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)) return t.gameObject;
                }
            }
            return null;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            GameObject handler = GetEventHandler<T>(root);
            if (handler == null) return null;
            Execute(handler, eventData, callbackFunction);
            return handler;
        }

        public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, e) => h.OnPointerDown((PointerEventData)e);
        public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (h, e) => h.OnPointerUp((PointerEventData)e);
        public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, e) => h.OnPointerClick((PointerEventData)e);
        public static readonly EventFunction<IDragHandler> dragHandler = (h, e) => h.OnDrag((PointerEventData)e);
    }

    /// <summary>
    /// The host's pointer (one finger or the left mouse button), in screen coordinates (= world coordinates).
    /// Down goes to the nearest IPointerDownHandler from the hit object up; drag and up go to the objects that got the
    /// press; a click goes to the pressed object if released over the same click handler.
    /// </summary>
    public static class PointerInput
    {
        internal static PointerEventData pressed;

        /// <summary>The topmost raycast hit at a position, or null.</summary>
        public static GameObject HitAt(Vector2 position)
        {
            List<RaycastResult> hits = new List<RaycastResult>();
            EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = position }, hits);
            return hits.Count > 0 ? hits[0].gameObject : null;
        }

        /// <summary>The world (= screen) centre of an object: its rect's centre, or its position.</summary>
        public static Vector2 CenterOf(GameObject go)
        {
            if (go.transform is RectTransform rt) return rt.WorldCenter();
            Vector3 p = go.transform.position;
            return new Vector2(p.x, p.y);
        }

        public static void PointerDown(Vector2 position)
        {
            PointerEventData e = new PointerEventData(EventSystem.current)
            {
                position = position,
                pressPosition = position,
                button = PointerEventData.InputButton.Left,
                eligibleForClick = true
            };
            GameObject over = HitAt(position);
            GameObject press = ExecuteEvents.ExecuteHierarchy(over, e, ExecuteEvents.pointerDownHandler);
            if (press == null) press = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            e.pointerPress = press;
            e.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
            pressed = e;
        }

        public static void Drag(Vector2 to)
        {
            PointerEventData e = pressed;
            if (e == null) return;
            e.position = to;
            if (e.pointerDrag == null) return;
            if (!e.dragging && (to - e.pressPosition).sqrMagnitude >= EventSystem.current.pixelDragThreshold * EventSystem.current.pixelDragThreshold)
                e.dragging = true;
            if (!e.dragging) return;
            if (e.pointerPress != e.pointerDrag && e.pointerPress != null)
            {
                ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerUpHandler);
                e.eligibleForClick = false;
                e.pointerPress = null;
            }
            ExecuteEvents.Execute(e.pointerDrag, e, ExecuteEvents.dragHandler);
        }

        public static void PointerUp(Vector2 position)
        {
            PointerEventData e = pressed;
            if (e == null) return;
            e.position = position;
            GameObject over = HitAt(position);
            ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerUpHandler);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
            if (e.pointerPress != null && e.pointerPress == clickHandler && e.eligibleForClick)
                ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerClickHandler);
            e.eligibleForClick = false;
            e.pointerPress = null;
            e.pointerDrag = null;
            e.dragging = false;
            pressed = null;
        }

        /// <summary>Press and release at the same position.</summary>
        public static void Click(Vector2 position)
        {
            PointerDown(position);
            PointerUp(position);
        }

        internal static void Reset()
        {
            pressed = null;
        }
    }
}
