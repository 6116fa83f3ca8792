/*
 * Shows a loading overlay for a fixed time and then hides it. The first instance to wake becomes
 * the static instance and can persist across scene loads, and Start deactivates the object when
 * autoDisableGameObject is set. ShowGUI activates the canvas, restarts the scale animation and
 * schedules HideGUI through a Timer that has no update callback.
 */
using UnityEngine;
using Assets.com.cyborgAssets.tweens;

namespace Assets.com.cyborgAssets.gui.oneMethod
{
    public class OneMethodGUILoadingAdCanvas : MonoBehaviour
    {
        public static OneMethodGUILoadingAdCanvas instance;

        [Tooltip("to enable or disable the whole canvas ( the loading gui is a modular canvas )")]
        public GameObject canvasGameObject;
        public ScaleUpDown scaleUpDown;

        private Timer _timerRef;

        public bool dontDestroyOnLoad = true;
        public bool autoDisableGameObject = true;

        private void Awake()
        {
            // Later copies leave the static reference on the first one and are not destroyed.
            if (instance == null)
            {
                instance = this;
                if (dontDestroyOnLoad)
                {
                    DontDestroyOnLoad(this.gameObject);
                }
            }
        }

        private void Start()
        {
            if (autoDisableGameObject)
            {
                this.gameObject.SetActive(false);
            }
        }

        public void ShowGUI(float _duration)
        {
            canvasGameObject.SetActive(true);
            scaleUpDown.ResetScaleAndStartAnimation();
            // Replacing the old timer means a second ShowGUI restarts the full duration instead of
            // being cut short by the first timer.
            if (_timerRef != null) {
                _timerRef.Cancel();
            }
            _timerRef = Timer.Register(
                _duration,
                () => {
                    this.HideGUI();
                },
                null,
                false,
                true,
                this);
        }

        [EditorButton]
        public void HideGUI()
        {
            canvasGameObject.SetActive(false);
        }

        [EditorButton]
        void TestShowGUI()
        {
            ShowGUI(1.5f);
        }
    }
}
