// Part of the plain stand-in for the Unity engine: Transform, RectTransform, Camera, Canvas, CanvasGroup,
// RectTransformUtility. World space is screen space: a 1920x1080 overlay canvas, cameras map points one to one.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Position, rotation and scale in a parent-child tree.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal List<Transform> children = new List<Transform>();
        internal int rootOrder;
        internal Vector3 m_LocalPosition = Vector3.zero;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.m_Parent != null) t = t.m_Parent;
                return t;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            SetParentInternal(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = m_Parent != null ? m_Parent.lossyScale : Vector3.one;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.RefreshTree(gameObject);
        }

        internal void SetParentInternal(Transform p)
        {
            if (m_Parent != null) m_Parent.children.Remove(this);
            else rootOrder = 0;
            m_Parent = p;
            if (p != null) p.children.Add(this);
            else rootOrder = ++Engine.rootStamp;
        }

        static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        /// <summary>Finds a child by name or by a '/' path; inactive children are included.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                {
                    if (child.gameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        List<Transform> Siblings()
        {
            if (m_Parent != null) return m_Parent.children;
            List<Transform> roots = new List<Transform>();
            foreach (GameObject go in Engine.Roots()) roots.Add(go.transform);
            return roots;
        }

        public int GetSiblingIndex()
        {
            return Siblings().IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (m_Parent == null)
            {
                List<Transform> roots = Siblings();
                roots.Remove(this);
                index = index < 0 ? 0 : index > roots.Count ? roots.Count : index;
                roots.Insert(index, this);
                int stamp = 0;
                foreach (Transform r in roots) r.rootOrder = ++stamp;
                Engine.rootStamp = System.Math.Max(Engine.rootStamp, stamp);
                return;
            }
            List<Transform> list = m_Parent.children;
            list.Remove(this);
            index = index < 0 ? 0 : index > list.Count ? list.Count : index;
            list.Insert(index, this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public virtual Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
            set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = m_Parent == null ? value : Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = localPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent == null ? local : m_Parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 inParent = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
            Vector3 v = Inverse(m_LocalRotation) * (inParent - localPosition);
            return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
        }

        static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        /// <summary>Replaces this Transform by a RectTransform with the same place in the tree.</summary>
        internal void SwapToRect()
        {
            RectTransform rt = new RectTransform();
            rt.m_GameObject = m_GameObject;
            rt.m_Parent = m_Parent;
            rt.rootOrder = rootOrder;
            rt.children = children;
            rt.m_LocalRotation = m_LocalRotation;
            rt.m_LocalScale = m_LocalScale;
            if (m_Parent != null) m_Parent.children[m_Parent.children.IndexOf(this)] = rt;
            foreach (Transform c in children) c.m_Parent = rt;
            m_GameObject.components[0] = rt;
            rt.localPosition = m_LocalPosition;
            destroyed = true;
        }
    }

    /// <summary>
    /// A UI Transform: anchors, pivot, sizeDelta and anchoredPosition. Its local position is the anchor
    /// reference point in the parent rect plus anchoredPosition; its rect is sizeDelta plus the anchor span.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchoredPosition = Vector2.zero;
        Vector2 m_SizeDelta = new Vector2(100f, 100f);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        internal RectTransform()
        {
        }

        public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }

        public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }

        public Vector2 anchoredPosition { get { return m_AnchoredPosition; } set { m_AnchoredPosition = value; } }

        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

        public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }

        Rect ParentRect()
        {
            RectTransform p = m_Parent as RectTransform;
            return p != null ? p.rect : new Rect(0f, 0f, 0f, 0f);
        }

        Vector2 Size()
        {
            Rect pr = ParentRect();
            return new Vector2(m_SizeDelta.x + (m_AnchorMax.x - m_AnchorMin.x) * pr.width,
                m_SizeDelta.y + (m_AnchorMax.y - m_AnchorMin.y) * pr.height);
        }

        Vector2 AnchorReference()
        {
            Rect pr = ParentRect();
            float ax = m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x;
            float ay = m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y;
            return new Vector2(pr.x + ax * pr.width, pr.y + ay * pr.height);
        }

        public override Vector3 localPosition
        {
            get
            {
                Vector2 a = AnchorReference();
                return new Vector3(a.x + m_AnchoredPosition.x, a.y + m_AnchoredPosition.y, m_LocalPosition.z);
            }
            set
            {
                Vector2 a = AnchorReference();
                m_AnchoredPosition = new Vector2(value.x - a.x, value.y - a.y);
                m_LocalPosition.z = value.z;
            }
        }

        /// <summary>The rect in local space, around the pivot.</summary>
        public Rect rect
        {
            get
            {
                Vector2 s = Size();
                return new Rect(-m_Pivot.x * s.x, -m_Pivot.y * s.y, s.x, s.y);
            }
        }

        /// <summary>Bottom-left, top-left, top-right, bottom-right, in world (screen) space.</summary>
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.x, r.y, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0f));
        }

        /// <summary>True when the world point lies inside the rect (bounding box of the world corners).</summary>
        internal bool ContainsWorldPoint(Vector2 p)
        {
            Vector3[] c = new Vector3[4];
            GetWorldCorners(c);
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (Vector3 v in c)
            {
                if (v.x < minX) minX = v.x;
                if (v.y < minY) minY = v.y;
                if (v.x > maxX) maxX = v.x;
                if (v.y > maxY) maxY = v.y;
            }
            return p.x >= minX && p.x <= maxX && p.y >= minY && p.y <= maxY;
        }

        /// <summary>The world centre of the rect.</summary>
        internal Vector2 WorldCenter()
        {
            Rect r = rect;
            Vector3 c = TransformPoint(new Vector3(r.x + r.width / 2f, r.y + r.height / 2f, 0f));
            return new Vector2(c.x, c.y);
        }

        /// <summary>Copies the layout values of another RectTransform (used by Instantiate).</summary>
        internal void CopyLayout(RectTransform src)
        {
            m_AnchorMin = src.m_AnchorMin;
            m_AnchorMax = src.m_AnchorMax;
            m_AnchoredPosition = src.m_AnchoredPosition;
            m_SizeDelta = src.m_SizeDelta;
            m_Pivot = src.m_Pivot;
        }
    }

    /// <summary>A camera that maps world points to screen points one to one.</summary>
    public class Camera : Behaviour
    {
        static Camera fallback;

        /// <summary>The first live camera of the scene; without one, a camera outside the scene.</summary>
        public static Camera main
        {
            get
            {
                // Unity's Camera.main gives the first enabled camera tagged MainCamera, or null
                // when there is none; this stub takes the first enabled camera on a live object
                // whatever its tag, and otherwise builds and keeps a fallback camera outside the
                // scene instead of giving null.
                foreach (GameObject go in Engine.objects)
                {
                    if (!go.IsLive) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                if (IsNull(fallback))
                {
                    Engine.buildingAsset++;
                    try { fallback = new GameObject("Main Camera").AddComponent<Camera>(); }
                    finally { Engine.buildingAsset--; }
                }
                return fallback;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Unity projects the point through the camera's view and projection and puts the
            // distance from the camera in z; this stub returns the point unchanged.
            return position;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Unity unprojects the screen point, reading z as the distance from the camera; this
            // stub returns the point unchanged.
            return position;
        }

        internal static void ResetStatics()
        {
            fallback = null;
        }
    }

    /// <summary>A UI root. A root canvas covers the screen: its rect is the screen, centred on it.</summary>
    public class Canvas : Behaviour
    {
        /// <summary>
        /// Only stored: this stub has no render mode, and every root canvas is laid out as a
        /// screen-space overlay covering the screen.
        /// </summary>
        public Camera worldCamera { get; set; }

        /// <summary>As in Unity, a Canvas makes its object a UI object; a root canvas covers the screen.</summary>
        internal override void OnAddedInternal()
        {
            if (!(transform is RectTransform)) transform.SwapToRect();
            RectTransform rt = (RectTransform)transform;
            if (rt.parent != null) return;
            rt.sizeDelta = new Vector2(Screen.width, Screen.height);
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
        }
    }

    /// <summary>Alpha and interactable for a UI subtree.</summary>
    public class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        [SerializeField] bool m_Interactable = true;

        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp(value, 0f, 1f); } }

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        /// <summary>Whether the groups on the object and its parents let it be interacted with.</summary>
        internal static bool Allows(GameObject go)
        {
            // Unity stops this walk at a group with ignoreParentGroups set; this stub has no such
            // property and checks every active, enabled group up to the root.
            for (Transform t = go.transform; t != null; t = t.m_Parent)
            {
                foreach (Component c in t.gameObject.components)
                {
                    CanvasGroup g = c as CanvasGroup;
                    if (g != null && g.isActiveAndEnabled && !g.m_Interactable) return false;
                }
            }
            return true;
        }
    }

    /// <summary>Screen and rect conversions; screen space is world space.</summary>
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The camera is ignored and the result is always true; Unity projects the point
            // through the camera and returns false when it cannot reach the rect's plane.
            Vector3 p = rect.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
            localPoint = new Vector2(p.x, p.y);
            return true;
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            // The camera is ignored and z is dropped; Unity projects the point through cam when
            // one is given.
            return new Vector2(worldPoint.x, worldPoint.y);
        }
    }
}
