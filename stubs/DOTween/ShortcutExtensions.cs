// Replacement for the DOTween asset (DG.Tweening): the shortcut tweens on Transform (and RectTransform) and
// DOComplete/DORewind by target. Punch and shake are a plain oscillation that decays and returns to the start.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return Rotation(target, () => target.eulerAngles, q => target.rotation = q, endValue, duration);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return Rotation(target, () => target.localEulerAngles, q => target.localRotation = q, endValue, duration);
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            return Oscillation(target, () => target.localScale, v => target.localScale = v, punch, duration, t => Punch(t, vibrato, elasticity));
        }

        /// <summary>
        /// randomness is ignored: the scale swings back and forth along strength on a sine, where
        /// DOTween shakes in random directions.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato, float randomness)
        {
            return Oscillation(target, () => target.localScale, v => target.localScale = v, strength, duration, Shake(duration, vibrato, true));
        }

        /// <summary>
        /// randomness is ignored here, as in DOShakeScale; the rotation swings on a fixed sine
        /// along strength.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut = true)
        {
            return ShakeRotation(target, target, duration, strength, vibrato, fadeOut);
        }

        public static void DOComplete(this Component target) { DOTween.Complete(target); }

        /// <summary>
        /// includeDelay is ignored, and every tween on the target is removed, a started one after
        /// being put back to its start values, where DOTween rewinds and pauses it for replay.
        /// </summary>
        public static void DORewind(this Component target, bool includeDelay = true) { DOTween.Rewind(target); }

        internal static Tweener Vector(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            var t = new Tweener();
            Vector3 start = Vector3.zero;
            t.startup = () => start = getter();
            t.apply = (p, k) => setter(p == 1f && k == 0 ? endValue : start + (endValue - start) * (p + k));
            return DOTween.Add(t, target, duration);
        }

        internal static Tweener Rotation(object target, Func<Vector3> getter, Action<Quaternion> setter, Vector3 endValue, float duration)
        {
            var t = new Tweener();
            Vector3 start = Vector3.zero;
            Vector3 change = Vector3.zero;
            t.startup = () =>
            {
                start = getter();
                change = new Vector3(Shortest(endValue.x - start.x), Shortest(endValue.y - start.y), Shortest(endValue.z - start.z));
            };
            t.apply = (p, k) => setter(Quaternion.Euler(p == 1f && k == 0 ? endValue : start + change * (p + k)));
            return DOTween.Add(t, target, duration);
        }

        internal static Tweener Oscillation(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 strength, float duration, Func<float, float> curve)
        {
            var t = new Tweener();
            Vector3 start = Vector3.zero;
            t.ease = Ease.Linear;
            t.startup = () => start = getter();
            t.apply = (p, k) => setter(p <= 0f || p >= 1f ? start : start + strength * curve(p));
            return DOTween.Add(t, target, duration);
        }

        internal static Tweener ShakeRotation(object target, Transform transform, float duration, Vector3 strength, int vibrato, bool fadeOut)
        {
            var t = new Tweener();
            Quaternion start = Quaternion.identity;
            Func<float, float> curve = Shake(duration, vibrato, fadeOut);
            t.ease = Ease.Linear;
            t.startup = () => start = transform.localRotation;
            t.apply = (p, k) => transform.localRotation = p <= 0f || p >= 1f ? start : start * Quaternion.Euler(strength * curve(p));
            return DOTween.Add(t, target, duration);
        }

        static float Shortest(float angle)
        {
            while (angle > 180f) angle -= 360f;
            while (angle < -180f) angle += 360f;
            return angle;
        }

        // Out and back vibrato times, each swing smaller; elasticity scales the swings past the start.
        static float Punch(float t, int vibrato, float elasticity)
        {
            float s = Mathf.Sin(Mathf.PI * Mathf.Max(1, vibrato) * t);
            if (s < 0f) s *= Mathf.Clamp01(elasticity);
            return s * (1f - t);
        }

        // Whole back-and-forth cycles, vibrato a second (at least one), fading out when asked.
        internal static Func<float, float> Shake(float duration, int vibrato, bool fadeOut)
        {
            int cycles = Mathf.Max(1, Mathf.RoundToInt(vibrato * duration));
            return t => Mathf.Sin(2f * Mathf.PI * cycles * t) * (fadeOut ? 1f - t : 1f);
        }
    }
}
