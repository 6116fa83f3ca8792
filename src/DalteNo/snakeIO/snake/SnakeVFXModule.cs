/*
 * Plays DOTween scale effects and particle bursts on a snake's body part transforms. Explosions
 * emit one SnakeIO_ExplodeBodyPart particle at each part in the skin's color. The kill pulse
 * shrinks parts to killTargetScale one after another, emitting a red burst as each one starts,
 * while the ordinary pulse grows parts and tweens them back to their starting scale. Before a new
 * tween, running tweens on the same transform are completed, and ResetTweensAndScale rewinds them
 * and sets scale 1.
 */
namespace Assets.com.DalteNo.snakeIO.snake
{
    using Assets.com.cyborgAssets.vfx;
    using DG.Tweening;
    using System.Collections.Generic;
    using UnityEngine;
    public class SnakeVFXModule : MonoBehaviour
    {
        public SnakeRefsCore snakeRefsCore;
        public Ease killEase;
        #region Tests
        [Header("Tests")]
        public Transform testBodyPart;
        public Transform[] testBodyParts;
        #endregion

        #region Pulse params
        [Header("Kill pulse params")]
        public float killTargetScale = .1f;
        public float killScaleDownDuration = .15f;
        public float killDelay = .03f;

        [Header("Pulse Tween Params")]
        public float scaleUpDuration = .2f;
        public float scaleUpRelativeAddition = 1.3f;
        public float scaleDownDuration = .2f;
        public float delayforNextBodyPart = .1f;
        #endregion

        #region Methods
        public void ResetTweensAndScale()
        {
            List<Transform> bodyParts = snakeRefsCore.snakeModule.bodyParts;
            for (int i = 0; i < bodyParts.Count; i++)
            {
                bodyParts[i].DORewind();
                bodyParts[i].localScale = Vector3.one;
            }
        }

        [EditorButton]
        public void ExplodeBodyPartsVFX()
        {
            List<Transform> bodyParts = snakeRefsCore.snakeModule.bodyParts;
            Transform bodyPart;
            Color color = snakeRefsCore.snakeSkinModule.selectedSkin.color;
            for (int i = 0; i < bodyParts.Count; i++)
            {
                bodyPart = bodyParts[i];
                ExplodeBodyPartsVFX( bodyPart,  color);
            }
        }
        public void ExplodeBodyPartsVFX(Transform targetBodyPart, Color color)
        { 
            VFXParticlesManager.instance.SnakeIO_ExplodeBodyPart.Emit(targetBodyPart.transform.position, color);
        }

        #region Pulse vfx on kill
        public void KillPulseBodyParts()
        {
            KillPulseBodyParts(snakeRefsCore.snakeModule.bodyParts);
        }
        public void KillPulseBodyParts(List<Transform> bodyParts)
        { 
            Transform bodyPart;
            for (int i = 0; i < bodyParts.Count; i++)
            {
                bodyPart = bodyParts[i];
                // Staggered by index: with killDelay 0.03, the tenth part (index 9) starts after
                // 0.27 s.
                KillPulseBodyPart(bodyPart, i * killDelay);
            }
        }
        public void KillPulseBodyPart(Transform bodyPart, float delay)
        {
            // Looped because completing a pulse runs its OnComplete, which starts the scale-down
            // tween; a single DOComplete would leave that tween running.
            while (DOTween.IsTweening(bodyPart))
            {
                bodyPart.DOComplete();
            }
            Color color = Color.red;
            bodyPart.DOScale(killTargetScale, killScaleDownDuration).SetDelay(delay).SetEase(killEase).OnStart(()=>ExplodeBodyPartsVFX(bodyPart, color));
        }
        #endregion

        #region Other Pulse stuff 
        public void PulseBodyParts(params Transform[] pulseParts)
        {
            // Element 0 pulses at once, so the array must not be empty. After that, round i pulses
            // indices 2i−1 and 2i with a delay of i × delayforNextBodyPart. For 5 parts, 1 and 2
            // start at 0.1 s and 3 and 4 at 0.2 s, then round 3 stops at index 5.
            var bodyPartHead = pulseParts[0];
            TryPulseBodyPart(bodyPartHead, 0, 1);

            for (int i = 1; i < pulseParts.Length; i++)
            {
                float delay = delayforNextBodyPart * i;
                float relativeForce = 1f;
                int firstIndex = i * 2 - 1;

                if (firstIndex >= pulseParts.Length)
                    break;
                var pulsePartLeft = pulseParts[firstIndex];
                TryPulseBodyPart(pulsePartLeft, delay, relativeForce);

                int secondIndex = i * 2;
                if (secondIndex >= pulseParts.Length)
                    break;
                var pulsePartRight = pulseParts[(i * 2)];
                TryPulseBodyPart(pulsePartRight, delay, relativeForce);
            }
        }
        public void TryPulseBodyPart(Transform bodyPart, float delay, float relativeForce)
        {
            if (bodyPart == null)
            {
                return;
            }

            while (DOTween.IsTweening(bodyPart))
            {
                bodyPart.DOComplete();
            }

            // Growth is relative to the current x scale: from 1, with the default 1.3 and force 1,
            // the target is 2.3. OnComplete then tweens back to the scale captured before the
            // pulse.
            float targetScale = bodyPart.localScale.x + scaleUpRelativeAddition * relativeForce * bodyPart.localScale.x;
            float tempStartScale = bodyPart.localScale.x;
            bodyPart.DOScale(targetScale, scaleUpDuration).SetDelay(delay).OnComplete(() => bodyPart.DOScale(tempStartScale, scaleDownDuration));
        }
        #endregion
        #endregion
    }
}
