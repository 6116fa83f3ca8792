/*
 * Shows a countdown overlay for a given number of seconds and hides it when the time runs out.
 * Awake claims the static instance for the first copy only, and Start deactivates the object when
 * autoDisableGameObject is set. Each ShowGUI call activates the canvas, restarts the scale
 * animation, fills the labels and replaces any running Timer. The timer's update callback rewrites
 * the number label, and its completion calls HideGUI.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.com.cyborgAssets.tweens;

namespace Assets.com.cyborgAssets.gui.oneMethod {
    public class OneMethodGUICountDownCanvas : MonoBehaviour {
        public static OneMethodGUICountDownCanvas instance;

        [Tooltip("to enable or disable the whole canvas ( the loading gui is a modular canvas )")]
        public GameObject canvasGameObject;

        public Text countDownNumberLabel;
        public Text countDownLabel;
        public ScaleUpDown scaleUpDown;

        private Timer _timerRef;

        public bool dontDestroyOnLoad = true;
        public bool autoDisableGameObject = true;

        private void Awake() {
            // Later copies leave the static reference on the first one and stay in the scene.
            if (instance == null) {
                instance = this;
                if (dontDestroyOnLoad) {
                    DontDestroyOnLoad(this.gameObject);
                }
            }
        }

        private void Start() {
            if (autoDisableGameObject) {
                this.gameObject.SetActive(false);
            }
        }

        public void ShowGUI(float _duration, bool _showCountDown) {
            // Reuses the label's current text, so the last message shown appears again.
            ShowGUI(_duration, _showCountDown, countDownLabel.text);
        }

        public void ShowGUI(float _duration, bool _showCountDown, string _text) {
            canvasGameObject.SetActive(true);
            scaleUpDown.ResetScaleAndStartAnimation();

            countDownNumberLabel.enabled = _showCountDown;
            countDownNumberLabel.text = _duration.ToString();
            countDownLabel.text = _text;

            // Cancelling the earlier timer stops an older call from hiding this newer display too
            // soon.
            if (_timerRef != null) {
                _timerRef.Cancel();
            }
            _timerRef = Timer.Register(
                _duration,
                () => {
                    this.HideGUI();
                },
                (float passedTime) => {
                    float remainingTime = _duration - passedTime;
                    // Rounds the remaining time up: with a 3 s duration and 0.5 s passed, 2.5
                    // shows as 3, and 0.8 s left still shows 1.
                    this.countDownNumberLabel.text = Mathf.Ceil(remainingTime).ToString();
                },
                false,
                true,
                this);
        }

        [EditorButton]
        public void HideGUI() {
            canvasGameObject.SetActive(false);
        }

        [EditorButton]
        void TestShowGUIWithCountDown() {
            ShowGUI(3, true, "Starting In...");
        }

        [EditorButton]
        void TestShowGUINoCountDown() {
            ShowGUI(3, false, "Starting In...");
        }
    }
}
