/*
 * Drives the loss screen: a title, a message label, a progress slider, a kill count and a restart
 * button whose listener is replaced on each show. The public six-argument ShowGUI first calls
 * showInters on the Android activity. It then fills the labels through the private overload, which
 * calls the four-argument overload to display the panel and set the slider, kill count and button.
 * That last overload can also be called on its own to refresh those parts without touching the
 * text.
 */
using UnityEngine;
using Assets.com.cyborgAssets.gui.oneMethod.core;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.gui.oneMethod.snakeIO
{
    public class OMGUI_SnakeIO_LossScreenTapToRestart : MonoBehaviour
    {
        public static OMGUI_SnakeIO_LossScreenTapToRestart instance;

        [SerializeField]
        private ShowGUIFor showGUIFor;

        [Header("GUI Elements")]
        public Text titleLabel;
        public Text progressLabel;
        public Slider progressSlider;


        public Text tapToRestartLabel;
        public Button tapToRestartButton;

        public GameObject killCountParent;
        public Text killCountLabel;

        public bool isSingleton = true;
        public bool dontDestroyOnLoad = true;

        #region Unity3d methods

        void Awake()
        {
            // The first instance wins, and it is kept across loads only as a root object.
            if (isSingleton && instance == null)
            {
                instance = this;
                if (dontDestroyOnLoad)
                {
                    //make sure that the canvas is root of THIS game object
                    if (this.transform.root == this.transform)
                    {
                        DontDestroyOnLoad(gameObject);
                    }
                }


            }
        }
        #endregion

        public void HideGUI()
        {
            showGUIFor.HideGUI();
        }

        public void ShowGUI(string title, string topMessage, string tapToRestartMessage, float progressRatio, UnityAction tapAction, string killCount)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("showInters");
            ShowGUI(100000000, title, topMessage, tapToRestartMessage, progressRatio, tapAction, killCount);



            // Passing true includes inactive children, so every Text under the panel is logged.
            Text[] tts = GetComponentsInChildren<Text>(true);
            foreach (Text tt in tts)
            {
                Debug.Log(tt.name + "=============" + tt.text + "=======OMGUI_SnakeIO_LossScreenTapToRestart");

            }
        }
        private void ShowGUI(float _duration, string title, string topMessage, string tapToRestartMessage, float progressRatio, UnityAction tapAction, string killCount)
        {
            titleLabel.text = title;
            progressLabel.text = topMessage;
            tapToRestartLabel.text = tapToRestartMessage;
            ShowGUI(_duration, progressRatio, tapAction,  killCount);


        }
        public void ShowGUI(float _duration, float progressRatio, UnityAction tapAction, string killCount)
        {
            showGUIFor.ShowGUI(_duration, 0, false);
            // progressRatio goes straight to the slider, so its meaning follows the slider's min
            // and max; with 0 to 1, a value of 0.75 fills three quarters.
            progressSlider.value = progressRatio;

            killCountLabel.text = killCount;

            // Clearing first stops a tap from running actions left by earlier shows; a null action
            // leaves the button doing nothing.
            tapToRestartButton.onClick.RemoveAllListeners();
            if (tapAction != null)
            {
                tapToRestartButton.onClick.AddListener(tapAction);


            }
        }
    }
}
