// Part of the plain stand-in for the Unity engine: Debug and the logger, Application, Screen, SystemInfo,
// the input enums, GUI/GUIStyle (OnGUI labels printed once per change), Animator, ParticleSystem, Sprite,
// TextEditor and GUIUtility's copy buffer.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>The kind of a log message.</summary>
    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
    }

    /// <summary>A logger the game can write tagged messages to.</summary>
    public interface ILogger
    {
        void Log(LogType logType, string tag, object message, Object context);
    }

    /// <summary>The engine's logger: Log to stdout, warnings and errors to stderr.</summary>
    public class Logger : ILogger
    {
        public void Log(LogType logType, string tag, object message, Object context)
        {
            Debug.Write(logType, tag + ": " + Debug.Text(message));
        }
    }

    /// <summary>Log output: Log to stdout, LogWarning and LogError to stderr, each line prefixed with its kind.</summary>
    public static class Debug
    {
        public static ILogger unityLogger { get; } = new Logger();

        public static void Log(object message) { Write(LogType.Log, Text(message)); }
        public static void LogWarning(object message) { Write(LogType.Warning, Text(message)); }
        public static void LogError(object message) { Write(LogType.Error, Text(message)); }

        internal static string Text(object message) => message == null ? "Null" : message.ToString();

        internal static void Write(LogType logType, string text)
        {
            switch (logType)
            {
                case LogType.Log:
                    System.Console.Out.WriteLine("[Log] " + text);
                    break;
                case LogType.Warning:
                    System.Console.Error.WriteLine("[Warning] " + text);
                    break;
                default:
                    System.Console.Error.WriteLine("[" + logType + "] " + text);
                    break;
            }
        }
    }

    /// <summary>The languages the game can tell apart.</summary>
    public enum SystemLanguage
    {
        Arabic = 1,
        English = 10,
        French = 14,
        German = 15,
        Russian = 30,
        Turkish = 37,
    }

    /// <summary>The running application.</summary>
    public static class Application
    {
        /// <summary>The game's version; the host may set it from its build.</summary>
        public static string version { get; set; } = "1.0.0";

        /// <summary>The language of the process's UI culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
                {
                    case "tr": return SystemLanguage.Turkish;
                    case "ru": return SystemLanguage.Russian;
                    case "ar": return SystemLanguage.Arabic;
                    case "de": return SystemLanguage.German;
                    case "fr": return SystemLanguage.French;
                    default: return SystemLanguage.English;
                }
            }
        }

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>Prints the URL instead of opening a browser.</summary>
        public static void OpenURL(string url)
        {
            System.Console.Out.WriteLine("OpenURL: " + url);
        }
    }

    /// <summary>The screen: a fixed 1920x1080 display.</summary>
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    /// <summary>Values for Screen.sleepTimeout.</summary>
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    /// <summary>The device.</summary>
    public static class SystemInfo
    {
        public static string deviceModel => "Headless";
        public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
    }

    /// <summary>Keys, with the engine's numbers.</summary>
    public enum KeyCode
    {
        Escape = 27,
    }

    /// <summary>The phase of a touch.</summary>
    public enum TouchPhase
    {
    }

    /// <summary>Where text sits in its rectangle.</summary>
    public enum TextAnchor
    {
        UpperLeft = 0,
        MiddleCenter = 4,
    }

    /// <summary>Font style.</summary>
    public enum FontStyle
    {
        Normal = 0,
        Bold = 1,
    }

    /// <summary>The look of a GUI element in one state.</summary>
    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    /// <summary>The look of a GUI element.</summary>
    public class GUIStyle
    {
        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; } = FontStyle.Normal;
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    /// <summary>A set of named GUI styles.</summary>
    public class GUISkin
    {
        private readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

        /// <summary>The style of that name (the same instance each time).</summary>
        public GUIStyle GetStyle(string styleName)
        {
            if (!styles.TryGetValue(styleName, out GUIStyle style))
                styles[styleName] = style = new GUIStyle();
            return style;
        }
    }

    /// <summary>Immediate-mode GUI: each label or box prints "[GUI] text" only when its text changed since the last call at that place.</summary>
    public static class GUI
    {
        private static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

        public static Color backgroundColor { get; set; } = Color.white;

        public static GUISkin skin { get; set; } = new GUISkin();

        public static void Label(Rect position, string text, GUIStyle style) { Show("Label", position, text); }

        public static void Box(Rect position, string text) { Show("Box", position, text); }

        private static void Show(string kind, Rect position, string text)
        {
            string key = kind + position;
            if (shown.TryGetValue(key, out string last) && last == text)
                return;
            shown[key] = text;
            System.Console.Out.WriteLine("[GUI] " + text);
        }
    }

    /// <summary>GUI helpers: the system clipboard.</summary>
    public static class GUIUtility
    {
        private static string copyBuffer = "";

        /// <summary>Prints what is put on the clipboard, as there is no system clipboard.</summary>
        public static string systemCopyBuffer
        {
            get => copyBuffer;
            set
            {
                copyBuffer = value;
                System.Console.Out.WriteLine("Copied: " + value);
            }
        }
    }

    /// <summary>A text editing state; Copy puts the selected text on the clipboard (GUIUtility.systemCopyBuffer).</summary>
    public class TextEditor
    {
        private int selectStart;
        private int selectEnd;

        public string text { get; set; } = "";

        public void SelectAll()
        {
            selectStart = 0;
            selectEnd = text.Length;
        }

        public void Copy()
        {
            int start = System.Math.Min(selectStart, text.Length);
            int end = System.Math.Min(selectEnd, text.Length);
            if (end > start)
                GUIUtility.systemCopyBuffer = text.Substring(start, end - start);
        }
    }

    /// <summary>The state an Animator is in.</summary>
    public struct AnimatorStateInfo
    {
        public int shortNameHash { get; internal set; }
    }

    /// <summary>An animator without animations: it remembers the state Play set (0 at first); parameters and triggers change nothing.</summary>
    public class Animator : Behaviour
    {
        private int stateHash;

        public float speed { get; set; } = 1f;

        /// <summary>A stable hash of the name (FNV-1a, 32 bit).</summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in name)
                {
                    hash ^= c;
                    hash *= 16777619;
                }
                return (int)hash;
            }
        }

        public void Play(int stateNameHash) { stateHash = stateNameHash; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { shortNameHash = stateHash };

        public void SetBool(string name, bool value) { }

        public void SetTrigger(string name) { }

        public void ResetTrigger(string name) { }
    }

    /// <summary>A particle system without particles: a playing flag that Play sets and Pause and Stop clear.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                isPlaying = false;
            }
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>A sprite: a name only (the art is a blank placeholder).</summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }
}
