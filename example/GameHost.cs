using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The Unity player's part: registers the scenes and prefabs, loads the first scene, runs the frame loop and
    /// turns typed commands into taps, drags, keys and waits. Used by Program and by the tests.
    /// </summary>
    public static class GameHost
    {
        /// <summary>Pointer moves of a drag or swipe (one frame each).</summary>
        public const int DragSteps = 10;

        /// <summary>Frames run after a tap (0.2 s): a tap station answers 0.1 s after the press if no drag began.</summary>
        public const int TapFrames = 12;

        /// <summary>A fresh program: registers everything, loads the scene and runs its first frame.</summary>
        public static void Start(string scene = "MainMenu", bool cheater = false, bool earnMore = false)
        {
            PlayerLoop.Reset();
            Prefabs.Register(cheater, earnMore);
            SceneManager.Register("MainMenu", MainMenuScene.Build);
            SceneManager.Register("Map01", Map01Scene.Build);
            SceneManager.Register("DataChecker", DataCheckerScene.Build);
            SceneManager.LoadScene(scene);
            PlayerLoop.Step();
        }

        /// <summary>Runs one command line and returns what it shows (null for quit).</summary>
        public static string Execute(string line)
        {
            List<string> args = Split(line);
            if (args.Count == 0) return "";
            string cmd = args[0].ToLowerInvariant();
            try
            {
                switch (cmd)
                {
                    case "tap": return Tap(Rest(args, 1));
                    case "drag": return Drag(Need(args, 1), Need(args, 2));
                    case "swipe": return Swipe(Need(args, 1), Num(Need(args, 2)), Num(Need(args, 3)));
                    case "key": return Key(Need(args, 1));
                    case "wait": return Wait(Num(Need(args, 1)));
                    case "show": return Show(args.Count > 1 ? Rest(args, 1) : null);
                    case "invoke": return Invoke(Need(args, 1), Need(args, 2));
                    case "type": return Type(Need(args, 1), Need(args, 2));
                    case "select": return Select(Need(args, 1), (int)Num(Need(args, 2)));
                    case "quit": return null;
                    default: return "unknown command: " + args[0] + " (tap, drag, swipe, key, wait, show, invoke, type, select, quit)";
                }
            }
            catch (HostException e)
            {
                return e.Message;
            }
            catch (Exception e)
            {
                // A game method called by invoke threw (the engine logs handler exceptions itself).
                return "error: " + e;
            }
        }

        /// <summary>Press, release and click at the object's centre, then run the frames of a tap.</summary>
        public static string Tap(string path)
        {
            GameObject go = Need(path);
            Vector2 at = PointerInput.CenterOf(go);
            string hit = Describe(PointerInput.HitAt(at));
            PointerInput.Click(at);
            for (int i = 0; i < TapFrames; i++) PlayerLoop.Step();
            return "tap " + path + " at " + Point(at) + " hit " + hit;
        }

        /// <summary>Press the first object, move in steps (a frame each) to the second one's centre, release.</summary>
        public static string Drag(string fromPath, string toPath)
        {
            GameObject from = Need(fromPath);
            GameObject to = Need(toPath);
            return Move(fromPath, PointerInput.CenterOf(from), PointerInput.CenterOf(to));
        }

        /// <summary>Press the object and drag it by (dx, dy) pixels, release.</summary>
        public static string Swipe(string path, float dx, float dy)
        {
            Vector2 at = PointerInput.CenterOf(Need(path));
            return Move(path, at, at + new Vector2(dx, dy));
        }

        static string Move(string path, Vector2 from, Vector2 to)
        {
            string hit = Describe(PointerInput.HitAt(from));
            PointerInput.PointerDown(from);
            PlayerLoop.Step();
            for (int i = 1; i <= DragSteps; i++)
            {
                PointerInput.Drag(Vector2.Lerp(from, to, (float)i / DragSteps));
                PlayerLoop.Step();
            }
            string over = Describe(PointerInput.HitAt(to));
            PointerInput.PointerUp(to);
            PlayerLoop.Step();
            return "drag " + path + " from " + Point(from) + " (hit " + hit + ") to " + Point(to) + " (over " + over + ")";
        }

        public static string Key(string keyName)
        {
            if (!Enum.TryParse(keyName, true, out KeyCode key)) throw new HostException("unknown key: " + keyName);
            Input.PressKey(key);
            PlayerLoop.Step();
            return "key " + key;
        }

        public static string Wait(float seconds)
        {
            PlayerLoop.RunFor(seconds);
            return "waited " + seconds.ToString(CultureInfo.InvariantCulture) + " s (time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + ")";
        }

        /// <summary>Calls a component's method (public or not, no arguments) as an inspector button does, then runs a frame.</summary>
        public static string Invoke(string path, string typeAndMethod)
        {
            GameObject go = Need(path);
            int dot = typeAndMethod.LastIndexOf('.');
            if (dot <= 0) throw new HostException("invoke needs Type.Method");
            string typeName = typeAndMethod.Substring(0, dot);
            string methodName = typeAndMethod.Substring(dot + 1);
            Component c = go.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == typeName || x.GetType().FullName == typeName);
            if (c == null) throw new HostException("no " + typeName + " on " + path);
            MethodInfo m = null;
            for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == 0);
            }
            if (m == null) throw new HostException("no method " + methodName + "() on " + typeName);
            Ui.Call(m, c, new object[0]);
            PlayerLoop.Step();
            return "invoked " + typeName + "." + methodName + " on " + path;
        }

        /// <summary>Puts the text into the InputField at path as typing does (onValueChanged fires), then runs a frame.</summary>
        public static string Type(string path, string text)
        {
            InputField input = Need(path).GetComponent<InputField>();
            if (input == null) throw new HostException("no InputField at " + path);
            input.text = text;
            PlayerLoop.Step();
            return "typed \"" + text + "\" into " + path;
        }

        /// <summary>Picks the Dropdown's entry at index (clamped to its options, as Unity does; a change fires
        /// onValueChanged), then runs a frame.</summary>
        public static string Select(string path, int index)
        {
            Dropdown dropdown = Need(path).GetComponent<Dropdown>();
            if (dropdown == null) throw new HostException("no Dropdown at " + path);
            dropdown.value = index;
            PlayerLoop.Step();
            return "selected entry " + dropdown.value + " of " + path;
        }

        /// <summary>The scene, the active screen and, under path (default: the active screen), the active objects.</summary>
        public static string Show(string path = null)
        {
            StringBuilder sb = new StringBuilder();
            MenuScreen screen = CurrentScreen();
            sb.Append("scene ").Append(SceneManager.GetActiveScene().name)
              .Append(" | screen ").Append(screen != null ? screen.name : "-").Append('\n');
            GameObject top = path != null ? Need(path) : screen != null ? screen.gameObject : null;
            if (top != null) Tree(sb, top, 0);
            else foreach (GameObject root in Roots()) Tree(sb, root, 0);
            return sb.ToString().TrimEnd('\n');
        }

        /// <summary>MenuSystem's current screen (the scene's MenuSystem), or null.</summary>
        public static MenuScreen CurrentScreen()
        {
            MenuSystem menu = UnityEngine.Object.FindObjectOfType<MenuSystem>();
            return menu != null ? menu.CurrentScreen : null;
        }

        /// <summary>The object at PATH: names from a live scene root (DontDestroyOnLoad ones too), separated by '/'.
        /// A name may end in #N to take the N-th (1-based) of equally named siblings. Null when missing.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            Transform t = Pick(Roots().Select(r => r.transform), parts[0]);
            for (int i = 1; i < parts.Length && t != null; i++)
            {
                t = Pick(t.Cast<Transform>(), parts[i]);
            }
            return t != null ? t.gameObject : null;
        }

        /// <summary>The object's path from its root, as Find takes it.</summary>
        public static string PathOf(GameObject go)
        {
            List<string> names = new List<string>();
            for (Transform t = go.transform; t != null; t = t.parent) names.Insert(0, t.name);
            return string.Join("/", names);
        }

        /// <summary>The live scene roots in draw order (those kept by DontDestroyOnLoad included).</summary>
        public static List<GameObject> Roots()
        {
            Type engine = typeof(GameObject).Assembly.GetType("UnityEngine.Engine");
            MethodInfo roots = engine.GetMethod("Roots", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return (List<GameObject>)roots.Invoke(null, null);
        }

        static Transform Pick(IEnumerable<Transform> candidates, string name)
        {
            int nth = 1;
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int n))
            {
                nth = n;
                name = name.Substring(0, hash);
            }
            List<Transform> found = candidates.Where(c => c.name == name).ToList();
            if (nth == 1 && found.Count > 1)
            {
                Transform active = found.FirstOrDefault(c => c.gameObject.activeInHierarchy);
                if (active != null) return active;
            }
            return nth >= 1 && nth <= found.Count ? found[nth - 1] : null;
        }

        static void Tree(StringBuilder sb, GameObject go, int depth)
        {
            if (!go.activeSelf) return;
            sb.Append(' ', depth * 2).Append(go.name).Append(Details(go)).Append('\n');
            foreach (Transform child in go.transform) Tree(sb, child.gameObject, depth + 1);
        }

        /// <summary>The texts, fills, sprites and control states of an object.</summary>
        public static string Details(GameObject go)
        {
            StringBuilder sb = new StringBuilder();
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled) sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled)
            {
                if (image.sprite != null) sb.Append(" sprite=").Append(image.sprite.name);
                if (image.fillAmount < 1f) sb.Append(" fill=").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            }
            Button button = go.GetComponent<Button>();
            if (button != null) sb.Append(button.interactable ? " [button]" : " [button off]");
            Toggle toggle = go.GetComponent<Toggle>();
            if (toggle != null) sb.Append(toggle.isOn ? " [on]" : " [off]");
            Slider slider = go.GetComponent<Slider>();
            if (slider != null) sb.Append(" value=").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            InputField input = go.GetComponent<InputField>();
            if (input != null) sb.Append(" input=\"").Append(input.text).Append('"');
            Dropdown dropdown = go.GetComponent<Dropdown>();
            if (dropdown != null && dropdown.options.Count > 0) sb.Append(" option=\"").Append(dropdown.options[Mathf.Clamp(dropdown.value, 0, dropdown.options.Count - 1)].text).Append('"');
            return sb.ToString();
        }

        static string Describe(GameObject go)
        {
            return go == null ? "nothing" : PathOf(go);
        }

        static string Point(Vector2 p)
        {
            return "(" + p.x.ToString("0", CultureInfo.InvariantCulture) + "," + p.y.ToString("0", CultureInfo.InvariantCulture) + ")";
        }

        static GameObject Need(string path)
        {
            GameObject go = Find(path);
            if (go == null) throw new HostException("no object at " + path);
            return go;
        }

        static string Need(List<string> args, int index)
        {
            if (index >= args.Count) throw new HostException("missing argument for " + args[0]);
            return args[index];
        }

        /// <summary>The arguments from index on, joined by spaces (a single PATH may hold spaces unquoted).</summary>
        static string Rest(List<string> args, int index)
        {
            Need(args, index);
            return string.Join(" ", args.Skip(index));
        }

        static float Num(string s)
        {
            if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) throw new HostException("not a number: " + s);
            return v;
        }

        /// <summary>Splits at spaces; "double quotes" keep names with spaces together.</summary>
        static List<string> Split(string line)
        {
            List<string> args = new List<string>();
            StringBuilder cur = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char ch in line.Trim())
            {
                if (ch == '"') { quoted = !quoted; any = true; }
                else if (ch == ' ' && !quoted)
                {
                    if (any) args.Add(cur.ToString());
                    cur.Clear();
                    any = false;
                }
                else { cur.Append(ch); any = true; }
            }
            if (any) args.Add(cur.ToString());
            return args;
        }

        class HostException : Exception
        {
            public HostException(string message) : base(message)
            {
            }
        }
    }
}
