// Part of the plain stand-in for the Unity engine: Object, ScriptableObject and the scene bookkeeping
// (object lists, message dispatch, activation, deferred destruction) the rest of the stand-in shares.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of everything the engine owns. Compares equal to null once destroyed.</summary>
    public class Object
    {
        static int nextInstanceId;
        readonly int instanceId = ++nextInstanceId;
        internal string m_Name = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string ToString()
        {
            return IsNull(this) ? "null" : name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        internal static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>Destroys the object at the end of the frame (a GameObject with its children and components).</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.destroyQueue.Add(obj);
        }

        /// <summary>Keeps the root of the object's hierarchy through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (IsNull(go)) return;
            // For a child object this marks the root of its hierarchy and keeps the whole tree,
            // whereas Unity only accepts root objects or components on them and logs a warning for
            // a child instead.
            go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        /// <summary>First component of type T on a live, active scene object (not assets).</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (!go.IsLive) continue;
                if (type.IsInstanceOfType(go)) return go;
                foreach (Component c in go.components)
                {
                    if (!c.destroyed && type.IsInstanceOfType(c)) return c;
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, null, false, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, true, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)Cloner.Instantiate(original, parent, true, worldPositionStays);
        }
    }

    /// <summary>A data asset. Awake and OnEnable run when it is created or loaded.</summary>
    public class ScriptableObject : Object
    {
    }

    /// <summary>Internal scene state: objects, message dispatch, activation, destruction.</summary>
    internal static class Engine
    {
        /// <summary>Every scene GameObject (not assets, not destroyed) in creation order.</summary>
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        internal static List<MonoBehaviour> updatables = new List<MonoBehaviour>();
        /// <summary>While above zero, activation messages are held back (scene build, cloning).</summary>
        internal static int suppress;
        /// <summary>While above zero, new GameObjects are assets (prefabs), outside every scene.</summary>
        internal static int buildingAsset;
        /// <summary>GameObjects created while a scene is being built, in creation order.</summary>
        internal static List<GameObject> createdWhileLoading;
        internal static int rootStamp;
        internal static readonly List<Exception> errors = new List<Exception>();

        static readonly Dictionary<(Type, string, int), MethodInfo> messageCache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMessage(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (messageCache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null) break;
            }
            messageCache[key] = found;
            return found;
        }

        internal static bool HasMessage(Type type, string name)
        {
            return FindMessage(type, name, 0) != null;
        }

        /// <summary>Calls a message method if the object's class declares it; an exception is logged, as Unity does.</summary>
        internal static object Send(object target, string name, params object[] args)
        {
            MethodInfo m = FindMessage(target.GetType(), name, args.Length);
            if (m == null) return null;
            return Call(target, m, args);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            errors.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void Register(GameObject go)
        {
            if (buildingAsset > 0)
            {
                go.isAsset = true;
                return;
            }
            objects.Add(go);
            if (createdWhileLoading != null) createdWhileLoading.Add(go);
        }

        internal static void RegisterComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            Type t = mb.GetType();
            if (HasMessage(t, "Update") || HasMessage(t, "FixedUpdate") || HasMessage(t, "OnGUI") || HasMessage(t, "LateUpdate"))
                updatables.Add(mb);
        }

        /// <summary>Brings a component's Awake/OnEnable/OnDisable state in line with its object's activity.</summary>
        internal static void RefreshComponent(Component c)
        {
            if (suppress > 0 || c.destroyed) return;
            GameObject go = c.gameObject;
            if (go.IsLive && !c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour mbAwake && !mbAwake.started && !pendingStart.Contains(mbAwake)) pendingStart.Add(mbAwake);
                Send(c, "Awake");
            }
            Behaviour b = c as Behaviour;
            bool should = !c.destroyed && go.IsLive && c.awoken && (b == null || b.m_Enabled);
            if (should && !c.enabledState)
            {
                c.enabledState = true;
                Send(c, "OnEnable");
            }
            else if (!should && c.enabledState)
            {
                c.enabledState = false;
                Send(c, "OnDisable");
            }
            if (!go.IsLive && c is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        internal static void RefreshObject(GameObject go)
        {
            if (suppress > 0 || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                RefreshComponent(c);
            }
        }

        internal static void RefreshTree(GameObject go)
        {
            if (suppress > 0 || go.destroyed) return;
            RefreshObject(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                RefreshTree(child.gameObject);
            }
        }

        /// <summary>Scene roots in draw order.</summary>
        internal static List<GameObject> Roots()
        {
            return objects.Where(o => !o.destroyed && o.transform.m_Parent == null).OrderBy(o => o.transform.rootOrder).ToList();
        }

        /// <summary>Destroys an object at once: OnDisable, then OnDestroy, for it and its children.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = new List<GameObject>();
                Collect(go, tree);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray()) Disable(c);
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToArray())
                    {
                        if (c.awoken && !c.destroyed) Send(c, "OnDestroy");
                    }
                }
                Transform p = go.transform.m_Parent;
                if (p != null) p.children.Remove(go.transform);
                go.transform.m_Parent = null;
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) MarkDestroyed(c);
                }
            }
            else if (obj is Component comp)
            {
                // Destroying a Transform is ignored here without a message, whereas Unity also
                // refuses it but logs an error telling the caller to destroy the GameObject
                // instead.
                if (comp is Transform) return;
                Disable(comp);
                if (comp.awoken) Send(comp, "OnDestroy");
                comp.gameObject.components.Remove(comp);
                MarkDestroyed(comp);
            }
            else
            {
                Send(obj, "OnDisable");
                Send(obj, "OnDestroy");
                obj.destroyed = true;
            }
        }

        static void Disable(Component c)
        {
            if (c.enabledState)
            {
                c.enabledState = false;
                Send(c, "OnDisable");
            }
        }

        static void MarkDestroyed(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                Coroutines.CancelInvokes(mb);
            }
        }

        internal static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, into);
        }

        /// <summary>Runs the destroys queued during the frame and drops dead entries from the lists.</summary>
        internal static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                List<Object> batch = new List<Object>(destroyQueue);
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
            Compact();
        }

        internal static void Compact()
        {
            objects.RemoveAll(o => o.destroyed);
            updatables.RemoveAll(o => o.destroyed);
            pendingStart.RemoveAll(o => o.destroyed);
        }

        /// <summary>Drops every object and all state, for a fresh program in the same process.</summary>
        internal static void Reset()
        {
            foreach (GameObject go in Roots()) DestroyNow(go);
            foreach (GameObject go in objects) go.destroyed = true;
            objects.Clear();
            destroyQueue.Clear();
            pendingStart.Clear();
            updatables.Clear();
            suppress = 0;
            buildingAsset = 0;
            createdWhileLoading = null;
            errors.Clear();
        }
    }
}
