// Replacement for the DOTween asset (DG.Tweening): the shortcut tweens on Camera (shake) and SpriteRenderer (fade).
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensionsOther
    {
        /// <summary>
        /// Both shakes here ignore the randomness argument, unlike DOTween, which uses it to vary
        /// the shake direction.
        /// </summary>
        public static Tweener DOShakePosition(this Camera target, float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut = true)
        {
            Transform t = target.transform;
            return ShortcutExtensions.Oscillation(target, () => t.localPosition, v => t.localPosition = v, strength, duration, ShortcutExtensions.Shake(duration, vibrato, fadeOut));
        }

        public static Tweener DOShakeRotation(this Camera target, float duration, Vector3 strength, int vibrato, float randomness, bool fadeOut = true)
        {
            return ShortcutExtensions.ShakeRotation(target, target.transform, duration, strength, vibrato, fadeOut);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            var t = new Tweener();
            float start = 0f;
            t.startup = () => start = target.color.a;
            t.apply = (p, k) =>
            {
                Color c = target.color;
                c.a = p == 1f && k == 0 ? endValue : start + (endValue - start) * (p + k);
                target.color = c;
            };
            return DOTween.Add(t, target, duration);
        }
    }
}
