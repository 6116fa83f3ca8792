/*
 * Shows the high score in a Text label. Start fills it from OLScoreManager.instance, which must
 * already be set, and OnNewHighScore keeps it current while the component is enabled, using the
 * KMBT formatter or a plain number.
 */
using UnityEngine;
using Assets.com.cyborgAssets.utils.strings;
using UnityEngine.UI;

namespace Assets.com.cyborgAssets.score.olScore.gui
{
    public class OLHighScoreGUI : MonoBehaviour
    {

        public Text valueLabel;

        public bool useKMBTString = true;

        void Start()
        {

            UpdateGUI();
        }

        void UpdateGUI()
        {
            // Reuses the event handler so the initial text gets the same formatting.
            OnNewHighScore(OLScoreManager.instance.Highscore);

        }


        void OnEnable()
        {
            OLScoreEvents.OnNewHighScore += OnNewHighScore;

        }

        void OnDisable()
        {
            OLScoreEvents.OnNewHighScore -= OnNewHighScore;

        }

        void OnNewHighScore(long newHighScore)
        {
            if (useKMBTString)
            {
                this.valueLabel.text = StringFormatterCyborg.GetKMBTString(newHighScore);

            }
            else
            {
                this.valueLabel.text = newHighScore.ToString();
            }

        }
    }
}
