/*
 * Runs the in-game score board: a list of row modules the game fills in directly, a progress label
 * and slider, and a restart button, all shown and hidden through ShowGUIFor. The newest Awake
 * replaces the stored instance by destroying the old one. The carry-over check runs even when the
 * singleton flag is off.
 */
using UnityEngine;
using Assets.com.cyborgAssets.gui.oneMethod.core;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

namespace Assets.com.cyborgAssets.gui.oneMethod.snakeIO
{
    public class OMGUI_SnakeIO_InGameScoreBoard : MonoBehaviour
    {
        /// <summary>
        /// Rows are set through each module's SetColorAndText; nothing in this class fills them.
        /// </summary>
        public List<SnakeIO_InGameScoreBoardModule> list;
        /// <summary>
        /// http://wiki.unity3d.com/index.php?title=Singleton
        /// </summary>
        public static OMGUI_SnakeIO_InGameScoreBoard instance;

        [SerializeField]
        private ShowGUIFor showGUIFor;

        [Header("GUI Elements")]
        /// <summary>
        /// of the score left to get
        /// </summary>
        public Text progressLabel;
        public Slider progressSlider;


        public Text tapToRestartLabel;
        public Button tapToRestartButton;

        public bool isSimpleSingleton = true;
        public bool dontDestroyOnLoad = true;
        [TextArea]
        public string note = "Simply access the list variable & set the color & text as your game needs";
        #region Unity3d methods

        void Awake()
        {
            if (isSimpleSingleton)
            {
                // A reloaded scene brings its own board, so the one kept from the last load goes.
                if (instance != null && instance != this) Destroy(instance.gameObject);
                instance = this;
            }
            // Only a root object can survive a load, so a nested board stays bound to its scene.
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
            // Shows the board with a fixed, very large duration and no countdown.
            ShowGUI(100000000);
            Debug.Log("==========[][][][][]========");
           
            // Then calls the Java method GameADprestrain with 1 on the current Android activity
            // through UnityPlayer; this needs an Android player.
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("GameADprestrain",1);
            Debug.Log(gameObject.name + "********************");
        }
        private void ShowGUI(float _duration)
        {
            showGUIFor.ShowGUI(_duration, 0, false);


        }
    }
}
