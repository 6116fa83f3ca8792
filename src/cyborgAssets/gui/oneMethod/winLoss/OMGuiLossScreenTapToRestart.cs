/*
 * Shows a simpler loss screen with a message, a restart prompt and a restart button, displayed
 * through ShowGUIFor with no countdown. The first singleton instance is kept across loads, with no
 * check that it is a root object.
 */
using UnityEngine;
using Assets.com.cyborgAssets.gui.oneMethod.core;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.gui.oneMethod.winLoss
{
    public class OMGuiLossScreenTapToRestart : MonoBehaviour
    {
        public static OMGuiLossScreenTapToRestart instance;

        [SerializeField]
        private ShowGUIFor showGUIFor;

        [Header("GUI Elements")]
        public Text progressLabel;
        public Text tapToRestartLabel;
        public Button tapToRestartButton;

        public bool isSingleton = true;
        public bool dontDestroyOnLoad = true;

        #region Unity3d methods

        void Awake()
        {
            if (isSingleton && instance == null)
            {
                instance = this;
                if (dontDestroyOnLoad)
                {
                    DontDestroyOnLoad(gameObject);
                }


            }
        }
        #endregion

        public void HideGUI()
        {
            showGUIFor.HideGUI();
        }
        public void ShowGUI(string topMessage, string tapToRestartMessage, UnityAction tapAction)
        {
            // Shorthand that supplies a fixed, very large duration.
            ShowGUI(100000000, topMessage, tapToRestartMessage, tapAction);
        }
        public void ShowGUI(float _duration, string topMessage, string tapToRestartMessage, UnityAction tapAction)
        {
            showGUIFor.ShowGUI(_duration, 0, false);
            progressLabel.text = topMessage;
            tapToRestartLabel.text = tapToRestartMessage;

            // Old listeners are removed so only this call's tapAction runs; a null action leaves
            // the button inert.
            tapToRestartButton.onClick.RemoveAllListeners();
            if (tapAction != null)
            {
                tapToRestartButton.onClick.AddListener(tapAction);


            }
        }
    }
}
