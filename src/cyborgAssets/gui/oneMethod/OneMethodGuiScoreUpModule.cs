/*
 * One pooled score panel: a RectTransform to move and two Text labels that are shown or hidden
 * together by their enabled flags, while the GameObject stays active.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.com.cyborgAssets.gui.oneMethod
{
    public class OneMethodGuiScoreUpModule : MonoBehaviour
    {
        //used for transitions and other actions on the top label
        public RectTransform rectTransformMine;

        public Text scoreLabel;
        public Text scoreValueLabel;

        public void EnableGUI()
        {
            scoreLabel.enabled = true;
            scoreValueLabel.enabled = true;
        }

        public void DisableGUI()
        {
            scoreLabel.enabled = false;
            scoreValueLabel.enabled = false;
        }
    }
}
