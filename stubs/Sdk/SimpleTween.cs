// Stand-in for the SimpleTween library (namespace SimpleTween): SimpleTweener.AddTween moves a value
// from where its getter finds it to a target over a duration, one step each engine frame (scaled
// Time.deltaTime), with an Easing curve; it ends exactly on the target and then calls OnCompleted.
// The frames come from a hidden DontDestroyOnLoad object, made again if it was destroyed (its
// tweens go with it).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SimpleTween
{
    public enum Easing
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        /// <summary>Overshoots the target a little and settles back on it.</summary>
        EaseKick
    }

    /// <summary>
    /// A running tween; Ease and OnCompleted return it, so calls can be chained.
    /// </summary>
    public abstract class Tween
    {
        private readonly float duration;
        private float elapsed;
        private Easing easing = Easing.Linear;
        private Action completed;

        protected Tween(float duration)
        {
            this.duration = duration;
        }

        public Tween Ease(Easing easing)
        {
            this.easing = easing;
            return this;
        }

        public Tween OnCompleted(Action onCompleted)
        {
            completed += onCompleted;
            return this;
        }

        /// <summary>
        /// Moves the tween on by deltaTime and returns true once it has reached its target.
        /// </summary>
        internal bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            if (elapsed >= duration)
            {
                SetEnd();
                if (completed != null)
                {
                    completed();
                }
                return true;
            }
            SetAt(Evaluate(easing, elapsed / duration));
            return false;
        }

        protected abstract void SetAt(float k);

        protected abstract void SetEnd();

        private static float Evaluate(Easing easing, float t)
        {
            switch (easing)
            {
                case Easing.EaseIn:
                    return t * t;
                case Easing.EaseOut:
                    return 1f - (1f - t) * (1f - t);
                case Easing.EaseInOut:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Easing.EaseKick:
                    float s = 1.70158f;
                    float u = t - 1f;
                    return 1f + (s + 1f) * u * u * u + s * u * u;
                default:
                    return t;
            }
        }
    }

    internal class Tween<T> : Tween
    {
        private readonly T start;
        private readonly T target;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> interpolate;

        public Tween(Func<T> getter, Action<T> setter, T target, float duration, Func<T, T, float, T> interpolate) : base(duration)
        {
            start = getter();
            this.setter = setter;
            this.target = target;
            this.interpolate = interpolate;
        }

        protected override void SetAt(float k)
        {
            setter(interpolate(start, target, k));
        }

        protected override void SetEnd()
        {
            setter(target);
        }
    }

    public static class SimpleTweener
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static SimpleTweenerRunner runner;

        /// <summary>
        /// Steps are rounded to the nearest whole number.
        /// </summary>
        public static Tween AddTween(Func<int> getter, Action<int> setter, int target, float duration)
        {
            return Add(new Tween<int>(getter, setter, target, duration, (a, b, k) => (int)Math.Round(a + (b - a) * k)));
        }

        public static Tween AddTween(Func<Vector2> getter, Action<Vector2> setter, Vector2 target, float duration)
        {
            return Add(new Tween<Vector2>(getter, setter, target, duration,
                (a, b, k) => new Vector2(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k)));
        }

        public static Tween AddTween(Func<Vector3> getter, Action<Vector3> setter, Vector3 target, float duration)
        {
            return Add(new Tween<Vector3>(getter, setter, target, duration,
                (a, b, k) => new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k)));
        }

        public static Tween AddTween(Func<Color> getter, Action<Color> setter, Color target, float duration)
        {
            return Add(new Tween<Color>(getter, setter, target, duration,
                (a, b, k) => new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k)));
        }

        private static Tween Add(Tween tween)
        {
            // A destroyed runner (a scene reset) takes its tweens with it.
            if (runner == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("SimpleTweener");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<SimpleTweenerRunner>();
            }
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// One frame for every tween. A tween added by an OnCompleted callback starts next frame.
        /// A tween whose setter or callback throws is dropped and the others go on; the first
        /// exception is then thrown again, so the engine logs it as an error of the frame.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            Exception error = null;
            foreach (Tween tween in tweens.ToArray())
            {
                bool done;
                try
                {
                    done = tween.Advance(deltaTime);
                }
                catch (Exception e)
                {
                    error = error ?? e;
                    done = true;
                }
                if (done)
                {
                    tweens.Remove(tween);
                }
            }
            if (error != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
        }
    }

    /// <summary>
    /// The hidden object's component that runs the tweens each frame.
    /// </summary>
    public class SimpleTweenerRunner : MonoBehaviour
    {
        private void Update()
        {
            SimpleTweener.Step(Time.deltaTime);
        }
    }
}
