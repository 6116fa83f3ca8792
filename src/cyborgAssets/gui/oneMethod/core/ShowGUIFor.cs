using UnityEngine;
using UnityEngine.UI;

namespace Assets.com.cyborgAssets.gui.oneMethod.core
{
    /// <summary>
    /// The show and hide core of every one-method screen: shows the canvas until hidden, or for a
    /// duration with an optional countdown label, or for at least a duration.
    /// </summary>
    public class ShowGUIFor : MonoBehaviour
    {
        public Canvas canvas;
        [Tooltip("Optional, shows the whole seconds left of the countdown")]
        public Text countDownLabel;

        private Timer timer;
        /// <summary>
        /// Real time before which HideGUI waits, set by the minimum-duration show.
        /// </summary>
        private float minShowUntil;

        public void ShowGUI()
        {
            Timer.Cancel(timer);
            minShowUntil = 0;
            SetCountDownVisible(false);
            canvas.gameObject.SetActive(true);
        }

        public void ShowGUI(float _duration, float _countDownValueSeconds, bool _showCountDown)
        {
            Timer.Cancel(timer);
            minShowUntil = 0;
            canvas.gameObject.SetActive(true);

            SetCountDownVisible(_showCountDown);
            if (_showCountDown)
            {
                countDownLabel.text = Mathf.Ceil(_countDownValueSeconds).ToString();
            }

            timer = Timer.Register(_duration, HideCanvas, (float passedTime) =>
            {
                if (_showCountDown)
                {
                    // Rounds up, so the label reads 0 only when the countdown is over.
                    float remainingTime = Mathf.Max(0, _countDownValueSeconds - passedTime);
                    countDownLabel.text = Mathf.Ceil(remainingTime).ToString();
                }
            }, false, true, this);
        }

        /// <summary>
        /// With _isMinDuration the screen doesn't hide itself: it stays until HideGUI, and a HideGUI
        /// that comes before _duration has passed waits for the rest of it.
        /// </summary>
        public void ShowGUI(float _duration, float _countDownValueSeconds, bool _showCountDown, bool _isMinDuration)
        {
            if (!_isMinDuration)
            {
                ShowGUI(_duration, _countDownValueSeconds, _showCountDown);
                return;
            }

            ShowGUI();
            minShowUntil = Time.realtimeSinceStartup + _duration;
        }

        public void HideGUI()
        {
            Timer.Cancel(timer);

            float remainingTime = minShowUntil - Time.realtimeSinceStartup;
            if (remainingTime > 0)
            {
                timer = Timer.Register(remainingTime, HideCanvas, null, false, true, this);
                return;
            }

            HideCanvas();
        }

        private void HideCanvas()
        {
            minShowUntil = 0;
            canvas.gameObject.SetActive(false);
        }

        private void SetCountDownVisible(bool visible)
        {
            if (countDownLabel != null)
            {
                countDownLabel.enabled = visible;
            }
        }
    }
}
