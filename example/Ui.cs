using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Small builders for the scene and prefab assets: UI objects with a RectTransform, Texts, Images with a blank
    /// sprite named after the art, and Buttons wired as a scene's persistent listener would be (a public method of
    /// a component, with a fixed argument).
    /// </summary>
    public static class Ui
    {
        /// <summary>A UI object under parent, centred at (x, y) from the parent's centre, w x h big.</summary>
        public static GameObject Make(string name, Transform parent, float x, float y, float w, float h)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            RectTransform rt = (RectTransform)go.transform;
            if (parent != null) rt.SetParent(parent, false);
            rt.sizeDelta = new Vector2(w, h);
            rt.anchoredPosition = new Vector2(x, y);
            return go;
        }

        /// <summary>A UI object under parent filling the parent's rect.</summary>
        public static GameObject Fill(string name, Transform parent)
        {
            GameObject go = Make(name, parent, 0f, 0f, 0f, 0f);
            RectTransform rt = (RectTransform)go.transform;
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.one;
            return go;
        }

        /// <summary>A UI object under parent centred at the screen (= world) point (x, y).</summary>
        public static GameObject At(string name, Transform parent, float x, float y, float w, float h)
        {
            GameObject go = Make(name, parent, 0f, 0f, w, h);
            go.transform.position = new Vector3(x, y, 0f);
            return go;
        }

        /// <summary>A blank placeholder sprite named after its art.</summary>
        public static Sprite Sprite(string art)
        {
            return new Sprite(art);
        }

        public static Sprite[] Sprites(params string[] arts)
        {
            return arts.Select(a => new Sprite(a)).ToArray();
        }

        public static Image Image(GameObject go, string art, bool raycastTarget = true)
        {
            Image image = go.GetComponent<Image>() ?? go.AddComponent<Image>();
            image.sprite = art == null ? null : new Sprite(art);
            image.raycastTarget = raycastTarget;
            return image;
        }

        public static Text Text(GameObject go, string text)
        {
            Text t = go.AddComponent<Text>();
            t.text = text;
            t.raycastTarget = false;
            return t;
        }

        /// <summary>A child "Text" filling go, with the text.</summary>
        public static Text Label(GameObject go, string text, string name = "Text")
        {
            return Text(Fill(name, go.transform), text);
        }

        /// <summary>A Text object under parent.</summary>
        public static Text TextAt(string name, Transform parent, float x, float y, float w, float h, string text)
        {
            return Text(Make(name, parent, x, y, w, h), text);
        }

        /// <summary>An Image object under parent, taking no touches.</summary>
        public static Image ImageAt(string name, Transform parent, float x, float y, float w, float h, string art)
        {
            return Image(Make(name, parent, x, y, w, h), art, false);
        }

        /// <summary>A button (Image + Button + child Text) under parent; wire it with <see cref="On"/>.</summary>
        public static Button Button(string name, Transform parent, float x, float y, float w, float h, string label = null)
        {
            GameObject go = Make(name, parent, x, y, w, h);
            Image(go, "button");
            Button b = go.AddComponent<Button>();
            if (label != null) Label(go, label);
            return b;
        }

        /// <summary>
        /// Adds a persistent-style listener: on click, the public method of target named method, called with the
        /// fixed arguments (the overload whose parameters take them).
        /// </summary>
        public static Button On(this Button button, Component target, string method, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), method, args);
            button.onClick.AddListener(() => Call(m, target, args));
            return button;
        }

        /// <summary>Adds a plain listener (for static engine calls such as a scene load).</summary>
        public static Button On(this Button button, Action action)
        {
            button.onClick.AddListener(() => action());
            return button;
        }

        /// <summary>Calls a method by reflection, letting its own exception through.</summary>
        public static object Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        public static MethodInfo FindMethod(Type type, string method, object[] args)
        {
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (m.Name != method) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != args.Length) continue;
                bool ok = true;
                for (int i = 0; i < ps.Length; i++)
                {
                    if (args[i] == null ? ps[i].ParameterType.IsValueType : !ps[i].ParameterType.IsInstanceOfType(args[i])) ok = false;
                }
                if (ok) return m;
            }
            throw new MissingMethodException(type.Name, method);
        }

        public static RectTransform Rect(GameObject go)
        {
            return (RectTransform)go.transform;
        }
    }
}
