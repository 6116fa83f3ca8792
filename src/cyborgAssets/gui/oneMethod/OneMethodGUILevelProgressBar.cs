/*
 * Drives a level progress overlay with current and next level labels, a slider and its percentage
 * label, a best-score label and a kill count. Showing and hiding go through a ShowGUIFor
 * component. The public ShowGUI overload that takes labels passes a very long duration and no
 * countdown, so the overlay stays until HideGUI is called. Slider and best values are fractions
 * that go both onto the slider and into percentage text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.com.cyborgAssets.gui.oneMethod {
    public class OneMethodGUILevelProgressBar : MonoBehaviour {

        public static OneMethodGUILevelProgressBar instance;

        [SerializeField]
        private Assets.com.cyborgAssets.gui.oneMethod.core.ShowGUIFor showGUIFor;

        [Header("GUI Elements")]
        public Text currentLevelLabel;
        public Text nextLevelLabel;
        public Slider slider;
        public Text percentageLabel;
        public Text bestLabel;
        public Image progresBarImage;
        public Image progressBarImageBackground;

        [Header("Kill count")]
        public GameObject skullParent;
        public Text killCountLabel;

        //to allow other classes to access it, and to make sure it continues excisting
        public bool isSimpleSingleton = true;
        public bool dontDestroyOnLoad = true;

        /// <summary>
        /// The text put before the best percentage.
        /// </summary>
        public string preBest = "最好 ";
        private void Awake() {
            // Awake sets the prefix again, so a value given in the inspector is replaced once the
            // object wakes.
            preBest = "最好 ";
            // Each new instance takes over the static reference, unlike the other overlays, so the
            // last one loaded wins; the one kept from the last load goes.
            if (this.isSimpleSingleton) {
                if (instance != null && instance != this) Destroy(instance.gameObject);
                instance = this;
            }

            if (dontDestroyOnLoad) {
                // The check limits DontDestroyOnLoad to root objects; a child keeps its parent's
                // lifetime.
                if (this.transform.root == this.transform) {
                    DontDestroyOnLoad(this.gameObject);
                }
            }
        }

        [EditorButton]
        public void HideGUI() {
            showGUIFor.HideGUI();
        }

        private string GetValuePercentageString(float sliderValue) {
            string sliderValueString = "";
            // The P2 format multiplies by 100 and keeps two decimals using the current culture:
            // 0.4567 becomes 45.67 with a percent sign, whose spacing depends on the culture.
            sliderValueString = string.Format("{0:P2}", sliderValue);
            return sliderValueString;
        }

        public void UpdateProgressBar(float sliderValue) {
            // The slider takes the raw fraction, so the slider's range has to match the 0 to 1
            // scale that the percentage text assumes.
            this.slider.value = sliderValue;

            string sliderValueString = GetValuePercentageString(sliderValue);
            this.percentageLabel.text = sliderValueString;
        }

        public void UpdateKillCount(string killCounString) {
            this.killCountLabel.text = killCounString;
        }

        public void UpdateProgressBar(float sliderValue, float bestValue) {
            this.slider.value = sliderValue;
            this.percentageLabel.text = GetValuePercentageString(sliderValue);
            // A best of 0.8 reads as preBest followed by 80.00 and a percent sign.
            this.bestLabel.text = preBest + GetValuePercentageString(bestValue);
        }

        public void ShowGUI() {
            showGUIFor.ShowGUI();
        }

        public void ShowGUI(string currentLevelString, string nextLevelString, float sliderValue, float bestValue) {
            // A duration of 1000000000 seconds keeps the overlay up in practice; a countdown value
            // of 0 with false shows no countdown.
            ShowGUI(1000000000, 0, false, currentLevelString, nextLevelString, sliderValue, bestValue);
        }

        /// <summary>
        /// Shows through ShowGUIFor first and then fills the labels and bar, so the values passed
        /// here are what the overlay displays.
        /// </summary>
        private void ShowGUI(float _duration, float _countDownValueSeconds, bool _showCountDown, string currentLevelString, string nextLevelString, float sliderValue, float bestValue) {
            showGUIFor.ShowGUI(_duration, _countDownValueSeconds, _showCountDown);
            currentLevelLabel.text = currentLevelString;
            nextLevelLabel.text = nextLevelString;
            UpdateProgressBar(sliderValue, bestValue);
        }
    }
}
