/*
 * Shows the current score in a Text label. On each OnUpdateScore the label is either set directly
 * or animated: the target goes to tweenFloatCyborg and Update copies its current value into the
 * label every frame. ResetLevelState writes 0.
 */
using UnityEngine;
using Assets.com.cyborgAssets.utils.strings;
using UnityEngine.UI;
using Assets.com.cyborgAssets.events;

namespace Assets.com.cyborgAssets.score.olScore.gui
{
    public class OLScoreGUI : MonoBehaviour
    {

        [TextArea]
        public string note = "works with ResetLevelState event";

        public TweenFloatCyborg tweenFloatCyborg;

        public Text valueLabel;

        [Header("tween")]
        public bool tweenScore = true;
        public float tweenDuration = 2f;

        [Header("other")]

        public bool useKMBTString = true;



        void Start()
        {
            // The initial text is the raw number, without the KMBT formatting used later.
            this.valueLabel.text = OLScoreManager.instance.Score.ToString();
        }

        void Update()
        {
            if (!this.tweenScore)
                return;
            long tempScore = (long)this.tweenFloatCyborg.current;
            string valueLabelString = tempScore.ToString();
            if (this.useKMBTString)
                valueLabelString = StringFormatterCyborg.GetKMBTString(tempScore);

            this.valueLabel.text = valueLabelString;
        }


        void OnEnable()
        {
            GameEventsCyborg.ResetLevelState += OnResetLevelState;
            OLScoreEvents.OnUpdateScore += OnUpdateScore;

        }

        void OnDisable()
        {

            GameEventsCyborg.ResetLevelState -= OnResetLevelState;
            OLScoreEvents.OnUpdateScore -= OnUpdateScore;
        }

        void OnUpdateScore(long newScore)
        {
            // Once a score passes 2,000,000,000, tweening is switched off for the rest of this
            // component's life, and nothing here turns it back on.
            if (newScore > 2000000000)
                this.tweenScore = false;

            if (!this.tweenScore)
            {
                string valueLabelString = newScore.ToString();
                if (this.useKMBTString)
                    valueLabelString = StringFormatterCyborg.GetKMBTString(newScore);

                this.valueLabel.text = valueLabelString;
            }
            else
            {
                this.tweenFloatCyborg.TweenFloat(newScore, this.tweenDuration);
            }

        }

        void OnResetLevelState()
        {
            // While tweening is on, Update rewrites the label on the next frame from the tween's
            // current value.
            this.valueLabel.text = "0";
        }
    }
}
