// Part of the plain stand-in for the Unity engine: which fields Unity serializes, the defaults its serializer
// gives them, and Instantiate's deep copy of a hierarchy through those fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Unity's serialization rules: public or [SerializeField] instance fields of serializable types.</summary>
    internal static class Serializer
    {
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();
        /// <summary>
        /// Unity's serializer stops nesting plain serializable classes at a depth limit of 10; this
        /// stub stops filling and copying them after 7 levels, so deeper fields are left null.
        /// </summary>
        const int MaxDepth = 7;

        internal static List<FieldInfo> SerializedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out List<FieldInfo> list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializableType(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            fieldCache[type] = list;
            return list;
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = t.GetGenericArguments()[0];
                return !e.IsArray && !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializableType(e);
            }
            if (IsUnityEvent(t)) return true;
            if (t.IsValueType) return t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false);
            // Abstract and interface types are never serialized here, while Unity serializes such
            // fields when they carry [SerializeReference]; this stub never looks at that
            // attribute.
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
            // A [Serializable] dictionary class keeps its entries (in Unity through its own serialization callback).
            if (typeof(IDictionary).IsAssignableFrom(t)) return t.IsDefined(typeof(SerializableAttribute), false);
            if (t.IsGenericType) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static bool IsUnityEvent(Type t)
        {
            for (Type b = t; b != null; b = b.BaseType)
            {
                if (b.Namespace == "UnityEngine.Events" && b.Name.StartsWith("UnityEvent")) return true;
            }
            return false;
        }

        /// <summary>
        /// Fills what Unity's serializer never leaves null: strings become "", arrays and lists empty,
        /// serializable plain classes new instances.
        /// </summary>
        internal static void ApplyDefaults(object target)
        {
            ApplyDefaults(target, 0);
        }

        static void ApplyDefaults(object target, int depth)
        {
            if (depth > MaxDepth) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                object v = f.GetValue(target);
                if (v == null)
                {
                    v = DefaultFor(f.FieldType, depth);
                    if (v != null) f.SetValue(target, v);
                }
                else if (!f.FieldType.IsValueType && IsPlainClass(v.GetType()))
                {
                    ApplyDefaults(v, depth + 1);
                }
            }
        }

        static bool IsPlainClass(Type t)
        {
            return !t.IsValueType && t != typeof(string) && !t.IsArray && !typeof(Object).IsAssignableFrom(t)
                   && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializableType(t);
        }

        static object DefaultFor(Type t, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (IsPlainClass(t) && depth < MaxDepth)
            {
                object o = New(t);
                ApplyDefaults(o, depth + 1);
                return o;
            }
            return null;
        }

        internal static object New(Type t)
        {
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        /// <summary>Copies the serialized fields of src into dst, re-pointing references found in the map.</summary>
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
            }
        }

        static object CopyValue(object v, Type declared, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return depth < MaxDepth ? DefaultFor(declared, depth) : null;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return v;
            if (v is Object o)
            {
                if (map != null && map.TryGetValue(o, out Object mapped)) return mapped;
                return o;
            }
            if (t.IsArray)
            {
                Array a = (Array)v;
                Type e = t.GetElementType();
                Array copy = Array.CreateInstance(e, a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), e, map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) list.Add(CopyValue(item, e, map, depth + 1));
                return list;
            }
            if (t.IsValueType)
            {
                if (t.Namespace == "UnityEngine") return v;
                object boxed = RuntimeHelpers.GetUninitializedObject(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    f.SetValue(boxed, CopyValue(f.GetValue(v), f.FieldType, map, depth + 1));
                }
                return boxed;
            }
            if (depth >= MaxDepth) return null;
            if (v is IDictionary entries)
            {
                IDictionary dictionary = (IDictionary)New(t);
                foreach (DictionaryEntry e in entries) dictionary.Add(CopyValue(e.Key, typeof(object), map, depth + 1), CopyValue(e.Value, typeof(object), map, depth + 1));
                return dictionary;
            }
            object obj = New(t);
            CopyFields(v, obj, map, depth + 1);
            return obj;
        }

        /// <summary>A copy of a ScriptableObject or other non-scene Object through its serialized fields.</summary>
        internal static Object CopyAsset(Object src)
        {
            Object copy = (Object)New(src.GetType());
            CopyFields(src, copy, null, 0);
            copy.m_Name = src.m_Name + "(Clone)";
            return copy;
        }
    }

    /// <summary>Instantiate: a deep copy of a hierarchy, its components and their serialized fields.</summary>
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool withParent, bool worldPositionStays)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                Object copy = Serializer.CopyAsset(original);
                Engine.Send(copy, "Awake");
                Engine.Send(copy, "OnEnable");
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root;
            Engine.suppress++;
            try
            {
                root = Shell(srcGo, map);
                root.m_Name = srcGo.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component c && !(c is Transform)) Serializer.CopyFields(c, pair.Value, map, 0);
                }
                Transform rt = root.transform;
                Transform st = srcGo.transform;
                if (withParent && parent != null)
                {
                    rt.SetParentInternal(parent);
                    if (worldPositionStays)
                    {
                        rt.position = st.position;
                        rt.rotation = st.rotation;
                    }
                }
                else if (st.m_Parent != null)
                {
                    rt.position = st.position;
                    rt.rotation = st.rotation;
                }
            }
            finally
            {
                Engine.suppress--;
            }
            Engine.RefreshTree(root);
            if (original is GameObject) return root;
            return map[original];
        }

        static GameObject Shell(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, src.transform is RectTransform);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = dst;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                map[c] = dst.AddComponentInternal(c.GetType());
            }
            Transform st = src.transform, dt = dst.transform;
            map[st] = dt;
            if (st is RectTransform srt) ((RectTransform)dt).CopyLayout(srt);
            else dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalPosition.z = st.m_LocalPosition.z;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            foreach (Transform child in st.children)
            {
                GameObject childCopy = Shell(child.gameObject, map);
                childCopy.transform.SetParentInternal(dt);
            }
            return dst;
        }
    }
}
