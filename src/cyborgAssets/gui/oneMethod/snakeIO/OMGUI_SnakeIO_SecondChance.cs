/*
 * Runs the second-chance prompt: a watch-ad and a skip button, plus a heart image that drains over
 * a countdown timer that fires timerRunsOutEvent when it ends. Each ShowGUI clears and rebinds all
 * three callbacks, can append HideGUI after each so the panel closes itself, restarts the timer
 * and refills the heart. HideGUI cancels the timer before hiding, so closing the panel by any
 * route stops the run-out event from firing later.
 */
using UnityEngine;
using Assets.com.cyborgAssets.gui.oneMethod.core;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.gui.oneMethod.snakeIO
{
    public class OMGUI_SnakeIO_SecondChance : MonoBehaviour
    {
        public static OMGUI_SnakeIO_SecondChance instance;

        public ShowGUIFor showGUIFor;

        public Text gameOverLabel;
        public Image heartImage;

        public Button watchAdButton;
        public Button skipButton;

        public Text watchAdLabel;
        public Text skipLabel;

        

        [Header("Public for init")]
        public UnityEvent timerRunsOutEvent;


        /// <summary>
        /// Handle of the current countdown; it is replaced on each ShowGUI and cancelled by
        /// HideGUI.
        /// </summary>
        private Timer timer;


        public bool isSimpleSingleton = true;
        #region Unity3d methods

        void Awake()
        {
            if (isSimpleSingleton)
            {
                instance = this;
            }

        }
        #endregion

        /// <summary>
        /// [Editor button] stop the timer
        /// </summary>
        [EditorButton]
        public void HideGUI()
        {
            Timer.Cancel(timer);
            showGUIFor.HideGUI();
        }
        public void ShowGUI(float _duration, float _countDownValueSeconds, UnityAction watchAdAction, UnityAction skipAction, UnityAction timerRunsOutAction, bool watchAdActionAutoHide = true, bool skipActionAutoHide = true, bool timerRunsOutActionAutoHides = true)
        {



            watchAdButton.onClick.RemoveAllListeners();
            if (watchAdAction != null)
            {
                watchAdButton.onClick.AddListener(watchAdAction);
            }
            // HideGUI is added after the caller's action, so the action runs before the panel
            // hides.
            if (watchAdActionAutoHide)
            {
                watchAdButton.onClick.AddListener(HideGUI);
            }
            skipButton.onClick.RemoveAllListeners();
            if (skipAction != null)
            {
                skipButton.onClick.AddListener(skipAction);
            }
            if (skipActionAutoHide)
            {
                skipButton.onClick.AddListener(HideGUI);
            }
            timerRunsOutEvent.RemoveAllListeners();
            if (timerRunsOutAction != null)
            {
                timerRunsOutEvent.AddListener(timerRunsOutAction);
            }
            if (timerRunsOutActionAutoHides)
            {
                timerRunsOutEvent.AddListener(HideGUI);
            }
            heartImage.fillAmount = 1f;
            // Cancelling the old timer stops an earlier countdown from invoking the freshly bound
            // event.
            Timer.Cancel(timer);
            timer = Timer.Register(_countDownValueSeconds, timerRunsOutEvent.Invoke, (i) =>
            {
                // Treating i as elapsed seconds, the fill falls from 1 to 0; for example, 5 s with
                // 2 s elapsed gives 3 / 5 = 0.6.
                heartImage.fillAmount = (_countDownValueSeconds - i) / _countDownValueSeconds;
            }, false, true, this);
            showGUIFor.ShowGUI(_duration, _countDownValueSeconds, true);

            Text[] tts = GetComponentsInChildren<Text>(true);
            for (int i=0;i<tts.Length;i++)
            {
                // Any label whose text is exactly Game Over gets a fixed Chinese replacement;
                // every label's text is then logged.
                if("Game Over" == tts[i].text)
                {
                    tts[i].text = "游戏结束";
                }
                Debug.Log(tts[i].text+ "===================");
            }
            // Logs the names of active root objects, and the component types of any root object
            // named MainCamera.
            GameObject[] gos = FindObjectsOfType<GameObject>();
            foreach (GameObject go in gos)
            {
                if(go.transform.parent == null)
                {
                    Debug.Log(go.name + "==********************==");
                    if ("MainCamera" == go.name)
                    {
                        // Logs the components of the object named MainCamera.
                        Component[] temps = go.GetComponents<Component>();
                        foreach (Component temp in temps)
                        {
                            Debug.Log( temp.GetType() + "------------=============***************");
                        }
                    }
                }
            }
        }
    }
}
