// Part of the plain stand-in for the Unity engine: the frame loop (PlayerLoop, for the host), Time, coroutines
// and their yield instructions, Invoke, and key input. A frame is 1/60 s of simulated time; nothing sleeps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's handle on the engine: run frames, send application messages, reset for tests.</summary>
    public static class PlayerLoop
    {
        /// <summary>Length of one frame in unscaled seconds.</summary>
        public const float FrameTime = 1f / 60f;

        static bool inFrame;
        static double fixedTimeAccumulated;

        /// <summary>True while a frame runs (scene loads asked for inside it wait for the frame's end).</summary>
        public static bool InFrame
        {
            get { return inFrame; }
        }

        /// <summary>Exceptions thrown by the game's messages and coroutines (logged, as Unity does, and kept here for tests).</summary>
        public static IReadOnlyList<Exception> Errors
        {
            get { return Engine.errors; }
        }

        /// <summary>Runs one frame: Starts, FixedUpdates, Updates, Invokes, coroutines, OnGUI, end-of-frame coroutines, destroys.</summary>
        public static void Step()
        {
            SceneManagement.SceneManager.RunPendingLoad();
            inFrame = true;
            try
            {
                Time.unscaledDeltaTime = FrameTime;
                Time.unscaledSeconds += 1.0 / 60;
                Time.deltaTime = FrameTime * Time.timeScale;
                Time.seconds += Time.timeScale / 60.0;
                Time.frameCount++;
                Input.BeginFrame();

                RunStarts();

                fixedTimeAccumulated += Time.deltaTime;
                float frameDelta = Time.deltaTime;
                while (fixedTimeAccumulated >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
                {
                    fixedTimeAccumulated -= Time.fixedDeltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    SendToUpdatables("FixedUpdate");
                }
                Time.deltaTime = frameDelta;

                RunStarts();
                SendToUpdatables("Update");
                Coroutines.RunInvokes();
                Coroutines.Resume(false);
                // Scripts made during Update get their Start in the same frame, before LateUpdate.
                RunStarts();
                SendToUpdatables("LateUpdate");
                SendToUpdatables("OnGUI");
                Coroutines.Resume(true);
                Engine.FlushDestroys();
                Input.EndFrame();
            }
            finally
            {
                inFrame = false;
            }
            SceneManagement.SceneManager.RunPendingLoad();
        }

        /// <summary>Runs the frames of that many seconds of unscaled time.</summary>
        public static void RunFor(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Runs frames until the condition holds or the time limit (unscaled seconds) passes; returns the condition.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            float end = Time.unscaledTime + maxSeconds;
            while (!condition())
            {
                if (Time.unscaledTime >= end) return false;
                Step();
            }
            return true;
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in Engine.pendingStart.ToArray())
                {
                    if (mb.destroyed || mb.started)
                    {
                        Engine.pendingStart.Remove(mb);
                        continue;
                    }
                    if (!mb.enabledState) continue;
                    mb.started = true;
                    Engine.pendingStart.Remove(mb);
                    any = true;
                    Engine.Send(mb, "Start");
                }
            }
        }

        static void SendToUpdatables(string message)
        {
            foreach (MonoBehaviour mb in Engine.updatables.ToArray())
            {
                if (!mb.destroyed && mb.started && mb.enabledState) Engine.Send(mb, message);
            }
        }

        /// <summary>Builds prefab objects outside every scene: objects created inside get no messages.</summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            Engine.buildingAsset++;
            try
            {
                return build();
            }
            finally
            {
                Engine.buildingAsset--;
            }
        }

        /// <summary>
        /// A fresh program in the same process: destroys every object (DontDestroyOnLoad ones too), clears scenes,
        /// Resources, time, input, pointer state, PlayerPrefs cache and the RuntimeInitializeOnLoadMethod flag.
        /// </summary>
        public static void Reset()
        {
            Engine.Reset();
            Coroutines.Reset();
            Time.Reset();
            Input.Reset();
            fixedTimeAccumulated = 0;
            inFrame = false;
            Camera.ResetStatics();
            Resources.Reset();
            SceneManagement.SceneManager.Reset();
            EventSystems.EventSystem.ResetStatics();
            PlayerPrefs.Reload();
        }
    }

    /// <summary>Simulated game time: advanced by PlayerLoop.Step, never by the wall clock.</summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        // The clocks are summed in double and handed out as floats, so they gather no rounding over a session.
        internal static double seconds, unscaledSeconds;

        public static float time { get { return (float)seconds; } }
        public static float unscaledTime { get { return (float)unscaledSeconds; } }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)unscaledSeconds; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }

        internal static void Reset()
        {
            deltaTime = 0f;
            seconds = 0;
            unscaledSeconds = 0;
            unscaledDeltaTime = 0f;
            fixedDeltaTime = 0.02f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    /// <summary>Keys pressed by the host; GetKeyDown is true during the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>Host: presses a key; GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
        }

        internal static void Reset()
        {
            pressed.Clear();
            down.Clear();
        }
    }

    /// <summary>Base of the objects a coroutine can yield.</summary>
    public class YieldInstruction
    {
    }

    /// <summary>Waits the given seconds of scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Waits the given seconds of unscaled time.</summary>
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float waitUntil = -1f;

        public float waitTime { get; set; }

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public override bool keepWaiting
        {
            get
            {
                if (waitUntil < 0f) waitUntil = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup < waitUntil) return true;
                waitUntil = -1f;
                return false;
            }
        }
    }

    /// <summary>Resumes after the frame's rendering (after OnGUI).</summary>
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>A yield that waits while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal double resumeAt;
        internal bool done;

        internal Coroutine()
        {
        }

        internal void Stop()
        {
            if (done) return;
            done = true;
            stack.Clear();
            owner.coroutines.Remove(this);
            Coroutines.active.Remove(this);
        }
    }

    /// <summary>A scene load (or other background work) in progress.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        internal void Complete()
        {
            isDone = true;
        }
    }

    /// <summary>Coroutine and Invoke scheduling.</summary>
    internal static class Coroutines
    {
        internal static readonly List<Coroutine> active = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.IsLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, root = routine, methodName = methodName };
            co.stack.Push(routine);
            owner.coroutines.Add(co);
            active.Add(co);
            Advance(co);
            return co;
        }

        /// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                if (co.stack.Count == 0)
                {
                    co.Stop();
                    return;
                }
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    co.Stop();
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.Stop();
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction))
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingFor = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.seconds + w.seconds;
                if (y is CustomYieldInstruction custom && !custom.keepWaiting) co.waitingFor = null;
                return;
            }
        }

        /// <summary>Resumes the coroutines whose wait is over; endOfFrame selects the WaitForEndOfFrame ones.</summary>
        internal static void Resume(bool endOfFrame)
        {
            foreach (Coroutine co in active.ToArray())
            {
                if (co.done) continue;
                object w = co.waitingFor;
                if ((w is WaitForEndOfFrame) != endOfFrame) continue;
                if (!Ready(co, w)) continue;
                co.waitingFor = null;
                Advance(co);
            }
        }

        static bool Ready(Coroutine co, object w)
        {
            switch (w)
            {
                case null:
                    return true;
                case WaitForSeconds _:
                    // A wait given in float seconds (0.1f is a little over 0.1) ends on the frame it is due.
                    return Time.seconds >= co.resumeAt - 1e-6;
                case Coroutine nested:
                    return nested.done;
                case AsyncOperation op:
                    return op.isDone;
                case CustomYieldInstruction custom:
                    return !custom.keepWaiting;
                default:
                    return true;
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add((owner, method, Time.time + delay));
        }

        internal static void CancelInvokes(MonoBehaviour owner)
        {
            invokes.RemoveAll(i => i.owner == (object)owner);
        }

        internal static void RunInvokes()
        {
            foreach (var entry in invokes.ToArray())
            {
                if (entry.time > Time.time) continue;
                invokes.Remove(entry);
                if (entry.owner.destroyed) continue;
                Engine.Send(entry.owner, entry.method);
            }
        }

        internal static void Reset()
        {
            active.Clear();
            invokes.Clear();
        }
    }
}
