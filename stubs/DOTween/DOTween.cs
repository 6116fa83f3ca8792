// Replacement for the DOTween asset (DG.Tweening): tweens, their settings and the static DOTween calls.
// Every live tween is advanced with Time.deltaTime by a hidden runner object in the player loop and ends
// exactly at its target; a tween whose target is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    /// <summary>
    /// Only three eases exist here, where DOTween has many; Unset, each tween's default here, is
    /// evaluated as t*(2-t), the OutQuad curve.
    /// </summary>
    public enum Ease { Unset, Linear, InOutSine }

    /// <summary>
    /// Restart has no name here, unlike DOTween, where it is 0; a tween's loopType starts at 0,
    /// which replays each loop from the start, as Restart does.
    /// </summary>
    public enum LoopType { Yoyo = 1, Incremental = 2 }

    public class Tween
    {
        const float Epsilon = 1e-5f;

        internal object target;
        internal float duration;
        internal float delay;
        internal float elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.Unset;
        internal Action onStart;
        internal Action onComplete;
        internal Action startup;
        internal Action<float, int> apply;
        internal bool started;
        internal bool active = true;
        internal int createdFrame;

        internal Tween() { }

        internal void Step(float dt)
        {
            if (target is Object o && o == null)
            {
                DOTween.Remove(this);
                return;
            }
            if (!started)
            {
                delay -= dt;
                if (delay > Epsilon) return;
                dt = Mathf.Max(0f, -delay);
                Begin();
                if (!active) return;
            }
            elapsed += dt;
            if (loops > 0 && elapsed >= duration * loops - Epsilon)
            {
                Finish();
                return;
            }
            int loop = duration > 0f ? (int)(elapsed / duration) : 0;
            Goto(loop, duration > 0f ? (elapsed - loop * duration) / duration : 1f);
        }

        void Begin()
        {
            started = true;
            startup?.Invoke();
            DOTween.Call(onStart);
        }

        void Goto(int loop, float t)
        {
            bool backward = loopType == LoopType.Yoyo && loop % 2 == 1;
            apply(DOTween.Evaluate(ease, backward ? 1f - t : t), loopType == LoopType.Incremental ? loop : 0);
        }

        void Finish()
        {
            int last = loops > 0 ? loops - 1 : (duration > 0f ? (int)(elapsed / duration) : 0);
            bool backward = loopType == LoopType.Yoyo && last % 2 == 1;
            apply(backward ? 0f : 1f, loopType == LoopType.Incremental ? last : 0);
            DOTween.Remove(this);
            DOTween.Call(onComplete);
        }

        internal void CompleteNow()
        {
            if (!active) return;
            if (!started) Begin();
            if (active) Finish();
        }

        internal void RewindNow()
        {
            if (!active) return;
            if (started) apply(0f, 0);
            DOTween.Remove(this);
        }
    }

    public sealed class Tweener : Tween
    {
        internal Tweener() { }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.ease = ease;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null)
            {
                t.loops = loops < 0 ? -1 : Math.Max(1, loops);
                t.loopType = loopType;
            }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null) t.delay = delay;
            return t;
        }

        public static T OnStart<T>(this T t, Action action) where T : Tween
        {
            if (t != null) t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, Action action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        public static void Complete(this Tween t)
        {
            if (t != null) t.CompleteNow();
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static Runner runner;

        static DOTween()
        {
            Engine.ResetHooks += () =>
            {
                tweens.Clear();
                runner = null;
            };
        }

        public static Tweener To(Action<float> setter, float startValue, float endValue, float duration)
        {
            var t = new Tweener();
            t.apply = (p, k) => setter(p == 1f && k == 0 ? endValue : startValue + (endValue - startValue) * (p + k));
            return Add(t, null, duration);
        }

        public static bool IsTweening(object target)
        {
            foreach (Tween t in tweens) if (t.active && ReferenceEquals(t.target, target)) return true;
            return false;
        }

        internal static T Add<T>(T t, object target, float duration) where T : Tween
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                runner = go.AddComponent<Runner>();
                Object.DontDestroyOnLoad(go);
            }
            t.target = target;
            t.duration = duration;
            t.createdFrame = Time.frameCount;
            tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            t.active = false;
            tweens.Remove(t);
        }

        internal static void Complete(object target)
        {
            foreach (Tween t in tweens.ToArray()) if (ReferenceEquals(t.target, target)) t.CompleteNow();
        }

        internal static void Rewind(object target)
        {
            Tween[] all = tweens.ToArray();
            for (int i = all.Length - 1; i >= 0; i--) if (ReferenceEquals(all[i].target, target)) all[i].RewindNow();
        }

        internal static void Call(Action action)
        {
            if (action == null) return;
            try { action(); }
            catch (Exception e) { Engine.ReportException(e); }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
                default: return t * (2f - t);
            }
        }

        static void Update(float dt)
        {
            foreach (Tween t in tweens.ToArray()) if (t.active && t.createdFrame < Time.frameCount) t.Step(dt);
        }

        sealed class Runner : MonoBehaviour
        {
            void Update() { DOTween.Update(Time.deltaTime); }
        }
    }
}
