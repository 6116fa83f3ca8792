/*
 * Shows a timed modal with a title, icon, description, OK button and an optional countdown, and
 * hides it when the duration ends. The first instance to wake becomes the static instance and
 * persists across loads if it is a root object. Each ShowGUI call fills the content again,
 * replaces the OK button's code listeners with the given action and replaces any running Timer.
 * The countdown counts from its own value, not from the duration, so the two can differ.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.com.cyborgAssets.tweens;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.gui.oneMethod
{
    public class OneMethodGUIModalOK : MonoBehaviour
    {
        public static OneMethodGUIModalOK instance;

        [Tooltip("to enable or disable the whole canvas ( the loading gui is a modular canvas )")]
        public GameObject canvasGameObject;

        //the gameobject where the panel resides, the one that animates and moves
        public Transform panel;

        //our gui elements 
        public Text titleLabel;
        public Image image;
        public Text descriptionLabel;

        public Sprite defaultIconSprite;

        public Button okButton;

        public Text countDownNumberLabel;
        public ScaleUpDown scaleUpDown;

        /// <summary>
        /// Static, so the test action is created once and shared by every instance.
        /// </summary>
        private static UnityAction okCustomAction = null;

        private Timer _timerRef;

        //to allow other classes to access it, and to make sure it continues excisting
        public bool dontDestroyOnLoad = true;
        public bool autoDisableGameObject = true;

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
                if (dontDestroyOnLoad)
                {
                    if (this.transform.root == this.transform)
                    {
                        DontDestroyOnLoad(this.gameObject);
                    }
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

        public void ShowGUI(float _duration, float _countDownValueSeconds, bool _showCountDown, string _title, Sprite _sprite, string _description, UnityAction _okAction)
        {
            // A white tint shows the sprite in its own colors.
            ShowGUI(_duration, _countDownValueSeconds, _showCountDown, _title, _sprite, _description, _okAction, Color.white);
        }

        public void ShowGUI(float _duration, float _countDownValueSeconds, bool _showCountDown, string _title, Sprite _sprite, string _description, UnityAction _okAction, Color _imageColor)
        {
            image.color = _imageColor;
            canvasGameObject.SetActive(true);
            scaleUpDown.ResetScaleAndStartAnimation();

            countDownNumberLabel.enabled = _showCountDown;
            countDownNumberLabel.text = _countDownValueSeconds.ToString();

            titleLabel.text = _title;
            // A null sprite falls back to defaultIconSprite so the modal never keeps the previous
            // icon.
            if (_sprite == null)
            {
                image.sprite = defaultIconSprite;
            }
            else
            {
                image.sprite = _sprite;
            }
            descriptionLabel.text = _description;

            // RemoveAllListeners clears only listeners added from code; listeners set in the
            // inspector stay. After this call the button has at most one code listener, the action
            // passed in.
            okButton.onClick.RemoveAllListeners();
            if (_okAction != null)
            {
                okButton.onClick.AddListener(_okAction);
            }

            // Cancelling the earlier timer keeps an older call from hiding this modal or writing
            // its countdown over the new one.
            if (_timerRef != null)
            {
                _timerRef.Cancel();
            }
            _timerRef = Timer.Register(
                _duration,
                () => {
                    this.HideGUI();
                },
                (float passedTime) => {
                    // The countdown uses _countDownValueSeconds, not _duration: with 10 and 2.3 s
                    // passed, 7.7 rounds up to 8.
                    float remainingTime = _countDownValueSeconds - passedTime;
                    this.countDownNumberLabel.text = Mathf.Ceil(remainingTime).ToString();
                },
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
        void TestShowGUIWithCountDown()
        {
            // A null sprite shows defaultIconSprite, and a null action leaves the button with no
            // code listener.
            ShowGUI(20.0f, 10, true, "Starting In...", null, "descriptionnnnnn", null);
        }

        [EditorButton]
        void TestShowGUINoCountDown()
        {
            // Builds the delegate only once, so repeated test clicks reuse the same action.
            if (okCustomAction == null)
            {
                okCustomAction = TestP;
            }
            ShowGUI(20.0f, 10, false, "Starting In...", null, "descriptionnnnnn", okCustomAction);
        }

        [EditorButton]
        void TestRemoveAllListeners()
        {
            // Clears the code listeners without showing or hiding the modal.
            okButton.onClick.RemoveAllListeners();
        }

        static void TestP()
        {
            Debug.Log("ok custom action");
        }
    }
}
