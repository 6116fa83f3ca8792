/*
 * Shows a screen with top and bottom texts through a ShowGUIFor component, with no countdown. It
 * runs a caller-supplied action whenever a pointer presses down on this object, through
 * IPointerDownHandler. Each ShowGUI call replaces the previous action.
 */
using UnityEngine;
using Assets.com.cyborgAssets.gui.oneMethod.core;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.gui.oneMethod.generalScreens {
    public class OMGuiScreenTopBottomTextPointerDownAction : MonoBehaviour, IPointerDownHandler {
        public static OMGuiScreenTopBottomTextPointerDownAction instance;

        [SerializeField]
        private ShowGUIFor showGUIFor;

        [Header("GUI Elements")]
        public Text topLabel;
        public Text bottomLabel;
        public UnityEvent onPointerDownAction;

        public bool isSingleton = true;
        public bool dontDestroyOnLoad = true;

        private void Awake() {
            // Only the first instance with isSingleton set claims the reference and may persist;
            // later ones stay as ordinary objects.
            if (isSingleton && instance == null) {
                instance = this;
                if (dontDestroyOnLoad) {
                    DontDestroyOnLoad(this.gameObject);
                }
            }
        }

        public void HideGUI() {
            showGUIFor.HideGUI();
        }

        public void ShowGUI(string topMessage, string tapToRestartMessage, UnityAction pointerDownAction) {
            // A duration of 100000000 seconds keeps the screen up until HideGUI is called, in
            // practice.
            ShowGUI(100000000, topMessage, tapToRestartMessage, pointerDownAction);
        }

        public void ShowGUI(float _duration, string topMessage, string tapToRestartMessage, UnityAction pointerDownAction) {
            showGUIFor.ShowGUI(_duration, 0, false);
            topLabel.text = topMessage;
            bottomLabel.text = tapToRestartMessage;
            // Listeners added from code are cleared so only the newest action runs; listeners set
            // in the inspector remain.
            onPointerDownAction.RemoveAllListeners();
            if (pointerDownAction != null) {
                onPointerDownAction.AddListener(pointerDownAction);
            }
        }

        public void OnPointerDown(PointerEventData eventData) {
            // Each press invokes the event; if ShowGUI got a null action, only listeners set in
            // the inspector run.
            onPointerDownAction.Invoke();
        }
    }
}
