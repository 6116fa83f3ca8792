/*
 * Shows a loading overlay that can hide itself when a scene loads or unloads. While the component
 * is enabled, it listens to SceneManager's sceneLoaded and sceneUnloaded events. Both events go
 * through TryHideGUI, which hides the canvas only if the last ShowGUI call asked for that. There
 * is no timer, so the canvas stays up until HideGUI runs or a matching scene event arrives.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.com.cyborgAssets.tweens;

namespace Assets.com.cyborgAssets.gui.oneMethod {
    public class OneMethodGUILoadingCanvas : MonoBehaviour {
        public static OneMethodGUILoadingCanvas instance;

        [Tooltip("to enable or disable the whole canvas ( the loadingBar is a modular canvas )")]
        public GameObject canvasGameObject;
        public ScaleUpDown scaleUpDown;
        /// <summary>
        /// Set by each ShowGUI call; when false, scene changes leave the canvas showing.
        /// </summary>
        private bool hideOnSceneLoadOrUnload;

        public bool dontDestroyOnLoad = true;
        public bool autoDisableGameObject = true;

        private void Awake() {
            if (instance == null) {
                instance = this;
                if (dontDestroyOnLoad) {
                    if (this.transform.root == this.transform) {
                        DontDestroyOnLoad(this.gameObject);
                    }
                }
            }
        }

        private void Start() {
            if (autoDisableGameObject) {
                this.gameObject.SetActive(false);
            }
        }

        private void OnEnable() {
            // Subscribing in OnEnable and unsubscribing in OnDisable keeps handlers from stacking
            // up when the object is toggled; while the object is inactive, no scene event reaches
            // TryHideGUI.
            SceneManager.sceneLoaded += OnSceneLoaded;
            SceneManager.sceneUnloaded += OnSceneUnLoaded;
        }

        private void OnDisable() {
            SceneManager.sceneLoaded -= OnSceneLoaded;
            SceneManager.sceneUnloaded -= OnSceneUnLoaded;
        }

        private void OnSceneUnLoaded(Scene _scene) {
            TryHideGUI();
        }

        private void OnSceneLoaded(Scene _scene, LoadSceneMode _mode) {
            TryHideGUI();
        }

        private void TryHideGUI() {
            if (hideOnSceneLoadOrUnload) {
                HideGUI();
            }
        }

        public void ShowGUI() {
            // The overload without arguments hides the canvas on the next scene load or unload.
            ShowGUI(true);
        }

        //determines wether the loading gui should remain active after scenes loads or unloads
        public void ShowGUI(bool _hideOnSceneLoadOrUnload) {
            hideOnSceneLoadOrUnload = _hideOnSceneLoadOrUnload;
            canvasGameObject.SetActive(true);
            scaleUpDown.ResetScaleAndStartAnimation();
        }

        [EditorButton]
        public void HideGUI() {
            canvasGameObject.SetActive(false);
        }

        [EditorButton]
        void TestShowGUI() {
            ShowGUI();
        }
    }
}
