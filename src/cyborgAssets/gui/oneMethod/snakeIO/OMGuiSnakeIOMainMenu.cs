/*
 * Runs the main menu: best-progress label, player-name field, progress slider, tips, game title,
 * an AI label and a play button, shown and hidden through ShowGUIFor. Awake first switches off
 * four buttons by exact name, then stores the latest instance and carries a root object across
 * loads. Start, which Unity calls after Awake, makes two calls into the Android activity. ShowGUI
 * with arguments fills the fields and replaces the play button's listener.
 */
using UnityEngine;
using Assets.com.cyborgAssets.gui.oneMethod.core;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.gui.oneMethod.snakeIO
{
    public class OMGuiSnakeIOMainMenu : MonoBehaviour
    {
        public static OMGuiSnakeIOMainMenu instance;

        [SerializeField]
        private ShowGUIFor showGUIFor;

        [Header("GUI Elements")]
        public Text bestProgressValueLabel;
        public InputField playerNameInputField;
        public Button playButton;

        public Slider progressSlider;

        public Text tipsLabel;

        public Text gameNameLabel;

        public Text aiLabel;

        [Header("No ads ref - in settings panel -")]
        [Header("only assigned in V3 gui")]
        public Voodoo.Sauce.Components.NoAdsButton noAdsButton;
      

        public bool dontDestroyOnLoad = true;
        public bool isSimpleSingleton = true;
        #region properties

        public string GameTitle
        {
            get
            {
                return gameNameLabel.text;
            }
            set
            {
                gameNameLabel.text = value;
            }
        }
        /// <summary>
        /// A value of exactly "." clears the label; any other value is written as given.
        /// </summary>
        public string AIString
        {
            get
            {
                return aiLabel.text;
            }
            set
            {
                string temp = value;
                if (temp == ".")
                {
                    temp = string.Empty;
                }
                aiLabel.text = temp;

            }
        }

        #endregion
        #region Unity3d methods

        /// <summary>
        /// the singleton. well check that it is a page element. 
        /// if it is a page element dont destroyonload, else - destroyonload
        /// </summary>
        void Awake()
        {
            // Without includeInactive only active buttons are returned, so a button already hidden
            // in the hierarchy is not matched.
            Button[] btns = GetComponentsInChildren<Button>();
            for (var i = 0; i < btns.Length; i++)
			{
                Debug.Log(btns[i].name+"]]]]]***************OMGuiSnakeIOMainMenu");
                if("credits" == btns[i].name)
                {
                    btns[i].gameObject.SetActive(false);
                    Debug.Log("============");
                }
                if ("@Video Player" == btns[i].name)
                {
                    btns[i].gameObject.SetActive(false);
                    Debug.Log("============");
                }
                if ("no ads - voodoo - new" == btns[i].name)
                {
                    btns[i].gameObject.SetActive(false);
                    Debug.Log("============");
                }
                if ("Settings" == btns[i].name)
                {
                    btns[i].gameObject.SetActive(false);
                }
            }
            // The latest Awake overwrites instance; the earlier menu is not destroyed.
            if (isSimpleSingleton)
            {
                instance = this;
            }

            if (dontDestroyOnLoad)
            {
                //make sure that the canvas is root of THIS game object
                if (this.transform.root == this.transform)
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
        public void ShowGUI()
        {
            // Uses ShowGUIFor's own default arguments.
            showGUIFor.ShowGUI();
        }
        public void ShowGUI(string bestProgressValue, string playerName, float progressRatio, UnityAction _playButtonAction)
        {
            // Passes a fixed, very large duration, ten times the value the other panels pass, with
            // no countdown.
            showGUIFor.ShowGUI(1000000000, 0, false);

           

            bestProgressValueLabel.text = bestProgressValue;
            playerNameInputField.text = playerName;
            progressSlider.value = progressRatio;


            // Clearing before adding stops a play tap from also running actions bound by earlier
            // calls.
            playButton.onClick.RemoveAllListeners();
            if (_playButtonAction != null)
            {
                playButton.onClick.AddListener(_playButtonAction);
            }
        }
        public void Start()
        {
            // Calls start_music and then set_unity on the current Android activity through
            // UnityPlayer; this needs an Android player.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("start_music");
            jo.Call("set_unity");
        }
    }
}
