/*
 * Wraps DOTween effects for UI and transforms: a move, punch and move chain that runs a caller's
 * action at the peak and another at the end, plus static pop-in and pop-out scale punches for
 * windows. The shorter overloads fill in a 1.4 × 1.4 × 1 punch scale and the default durations.
 * The MoveBack variants return the target to where it stood before the effect. Each chained effect
 * first forces any running tweens on the target to complete, so a new chain does not overlap an
 * old one.
 */
using Assets.com.cyborgAssets.gui.oneMethod.test;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.com.cyborgAssets.gui.oneMethod
{
    /// <summary>
    /// Short hand the Dotween VFX systems we most commonly use
    /// </summary>
    public class OneMethodVFX : MonoBehaviour
    {
        /// <summary>
        /// Inputs for TestTween, passed straight to DOPunchScale on testObject.
        /// </summary>
        public Vector3 punch;
        public float duration;
        public int vibrato;
        public float elasticiy;
        public Transform testObject;


        [Header("Test")]
        public RectTransform testRectTransform;
        public Text testTextLabel;

        [EditorButton]
        void EditorTestScaleToScreenCenter()
        {
            // Runs the chain toward the world origin and writes the current time into the test
            // label at the peak.
            MovePunchScaleAndMoveBack(testRectTransform, Vector3.zero, () => { testTextLabel.text = Time.time.ToString(); }, null);

        }
        public void MovePunchScaleAndMoveBackCenter(Transform target, UnityAction middleAction, UnityAction endAction)
        {
            // The middle point is whatever the helper returns for the main camera with 10;
            // Camera.main needs a camera tagged MainCamera.
            Vector3 middlePosition = CameraExtensionGetPivots.GetCenter(Camera.main, 10);
            MovePunchScaleAndMoveBack(target, middlePosition, middleAction, endAction);
        }
        public void MovePunchScaleAndMoveBack(Transform target, Vector3 middlePosition, UnityAction middleAction, UnityAction endAction)
        {
            Vector3 punchScale = new Vector3(1.4f, 1.4f, 1f);
            MovePunchScaleAndMoveBack(target, middlePosition, middleAction, endAction, punchScale);
        }
        /// <summary>
        /// http://dotween.demigiant.com/documentation.php
        /// </summary>
        /// <param name="target"></param>
        /// <param name="middlePosition"></param>
        /// <param name="middleAction"></param>
        /// <param name="endAction"></param>
        public void MovePunchScaleAndMoveBack(Transform target, Vector3 middlePosition, UnityAction middleAction, UnityAction endAction, Vector3 punchScale, float startToMiddleDuration = 0.5f, float punchUpDuration = 0.2f, float punchBackDuration = 0.2f, float middleToEndDuration = 0.5f)
        {


            // DOComplete fires each tween's OnComplete, and in a running chain that callback
            // starts the next tweens on the same target, so the loop repeats until the whole chain
            // has run through.
            while (DOTween.IsTweening(target))
            {
                target.DOComplete();
            }
            // target.position is read only after the loop, so the return point is where any
            // earlier effect left the target, not a mid-flight position.
            MovePunchScaleAndMove(target, middlePosition, target.position, middleAction, endAction, punchScale, startToMiddleDuration, punchUpDuration, punchBackDuration, middleToEndDuration);
        }
        public void MovePunchScaleAndMove(Transform target, Vector3 middlePosition, Vector3 endPosition, UnityAction middleAction, UnityAction endAction)
        {
            Vector3 punchScale = new Vector3(1.4f, 1.4f, 1f);
            MovePunchScaleAndMove(target, middlePosition, endPosition, middleAction, endAction, punchScale);
        }
        /// <summary>
        /// http://dotween.demigiant.com/documentation.php
        /// </summary>
        /// <param name="target"></param>
        /// <param name="middlePosition"></param>
        /// <param name="middleAction"></param>
        /// <param name="endAction"></param>
        public void MovePunchScaleAndMove(Transform target, Vector3 middlePosition, Vector3 endPosition, UnityAction middleAction, UnityAction endAction, Vector3 punchScale, float startToMiddleDuration = 0.5f, float punchUpDuration = 0.2f, float punchBackDuration = 0.2f, float middleToEndDuration = 0.5f)
        {


            while (DOTween.IsTweening(target))
            {
                target.DOComplete();
            }
            // This is read after the forced completion, so the punch settles back to the resting
            // scale rather than a half-punched one.
            Vector3 startScale = target.localScale;
            target.DOMove(middlePosition, startToMiddleDuration).OnComplete(delegate
            {
                target.DOScale(punchScale, punchUpDuration);
                // Moving to the current position leaves the target still; the tween only times the
                // punchUpDuration before the callback. With the defaults the chain lasts 0.5 + 0.2
                // + 0.2 + 0.5 = 1.4 s.
                target.DOMove(target.position, punchUpDuration).OnComplete(delegate
                {
                    if (middleAction != null)
                    {
                        middleAction();
                    }
                    target.DOScale(startScale, punchBackDuration);
                    target.DOMove(target.position, punchBackDuration).OnComplete(delegate
                    {
                        target.DOMove(endPosition, middleToEndDuration).OnComplete(delegate
                        {
                            if (endAction != null)
                            {
                                endAction();
                            }
                        });
                    });
                });
            });
        }
        public static void ShowObjectByScale(Transform _window, bool _autoEnableGameObject)
        {
            if (_autoEnableGameObject)
            {
                _window.gameObject.SetActive(true);
            }
            // Rewinding first resets earlier tweens on the window, so repeated calls start each
            // punch from the rewound scale instead of stacking.
            _window.DORewind(true);
            _window.DOPunchScale(new Vector3(0.2f, 0.2f, 0), 0.5f, 6, 2f);
        }
        public static void HideObjectByScale(Transform _window, bool _autoDisableGameObject)
        {

            _window.DORewind(true);
            // This is an inward punch of 0.25 s; the object is switched off only after the punch
            // finishes, so the effect stays visible.
            _window.DOPunchScale(new Vector3(-0.2f, -0.2f, 0), 0.25f, 6, 2f).OnComplete(delegate
            {
                if (_autoDisableGameObject)
                {
                    _window.gameObject.SetActive(false);
                }
            });
        }
        [EditorButton]
        void TestTween()
        {
            testObject.DOPunchScale(punch, duration, vibrato, elasticiy);

        }
    }
}
