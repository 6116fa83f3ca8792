/*
 * Shows the streak countdown as an image fill set to the remaining fraction reported by
 * OnStreakTimerUpdate, and clears the fill at start and on ResetLevelState.
 */
using UnityEngine.UI;
using UnityEngine;
using Assets.com.cyborgAssets.events;

namespace Assets.com.cyborgAssets.score.olScore.gui
{
    public class OLStreakGUI : MonoBehaviour
    {

        [TextArea]
        public string note = "auto handles ResetLevelState event";

        public Image image;

        void Start()
        {
            this.image.fillAmount = 0f;
        }

        void OnResetLevelState()
        {
            this.image.fillAmount = 0f;
        }


        void OnEnable()
        {
            GameEventsCyborg.ResetLevelState += OnResetLevelState;
            OLScoreEvents.OnStreakTimerUpdate += OnStreakTimerUpdate;

        }

        void OnDisable()
        {
            GameEventsCyborg.ResetLevelState -= OnResetLevelState;
            OLScoreEvents.OnStreakTimerUpdate -= OnStreakTimerUpdate;
        }

        void OnStreakTimerUpdate(float durationPassed, float totalDuration)
        {
            // Remaining fraction: with a total of 3 and 0.75 passed, the fill is 0.75. A zero
            // total gives a non-finite float rather than an exception.
            float fillAmount = (totalDuration - durationPassed) / (totalDuration);
            this.image.fillAmount = fillAmount;
        }
    }
}
