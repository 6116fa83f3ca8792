/*
 * Shows a banner with an icon and text for a set time and then hides it. The first instance to
 * wake becomes the static instance, persisting across loads when it is a root object. Start
 * deactivates the object when autoDisableGameObject is set. Each ShowNotification call fills the
 * banner again, restarts the optional scale animation and replaces any pending Timer.
 * HideNotification cancels that timer before hiding.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.com.cyborgAssets.tweens;

namespace Assets.com.cyborgAssets.gui.oneMethod {
    public class OneMethodGUITopNotification : MonoBehaviour {
        public static OneMethodGUITopNotification instance;

        [Tooltip("to enable or disable the whole canvas ( the notification is a modular canvas )")]
        public GameObject canvasGameObject;

        //the gameobject where the panel resides, the one that animates and moves
        public Transform panel;
        public Image iconImage;
        public Sprite defaultIconSprite;
        public Sprite emptySprite;
        public Text label;

        public ScaleUpDown scaleUpDown;
        private Timer _timerRef;

        //to allow other classes to access it, and to make sure it continues excisting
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

        public void ShowNotificationDefaultDuration(Sprite _iconSprite, string _text) {
            // The default duration is two seconds.
            ShowNotification(2.0f, _iconSprite, _text);
        }

        public void ShowNotification(float _duration, Sprite _iconSprite, string _text) {
            label.text = _text;
            // A null icon falls back to defaultIconSprite, so the banner does not keep the
            // previous icon.
            if (_iconSprite == null) {
                iconImage.sprite = defaultIconSprite;
            } else {
                iconImage.sprite = _iconSprite;
            }

            canvasGameObject.SetActive(true);

            // The scale animation is optional here; without scaleUpDown the banner just appears.
            if (scaleUpDown != null) {
                scaleUpDown.ResetScaleAndStartAnimation();
            }
            // Cancelling first gives a new notification its full duration instead of letting the
            // previous timer hide it.
            if (_timerRef != null) {
                _timerRef.Cancel();
            }
            _timerRef = Timer.Register(
                _duration,
                () => {
                    this.canvasGameObject.SetActive(false);
                },
                null,
                false,
                true,
                this);
        }

        [EditorButton]
        public void HideNotification() {
            // Stops the pending timer so nothing fires after the banner has been hidden by hand.
            if (_timerRef != null) {
                _timerRef.Cancel();
            }
            canvasGameObject.SetActive(false);
        }

        [EditorButton]
        void TestShowNotification() {
            ShowNotification(1.5f, null, "Hey there");
        }
    }
}
