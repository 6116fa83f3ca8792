using UnityEngine;
using Assets.com.cyborgAssets.gui.oneMethod.core;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.gui.oneMethod
{
    /// <summary>
    /// A system that will handle changing the elements of teh OneMethodGUIYesNoModal
    /// Replace the header for the modal, the decription and the button actions
    /// </summary>
    public class OneMethodGUIYesNoModal : MonoBehaviour
    {
        /// <summary>
        /// http://wiki.unity3d.com/index.php?title=Singleton
        /// </summary>
        public static OneMethodGUIYesNoModal instance;

        /// <summary>
        /// Drives showing and hiding of this modal; every public show and hide call goes through
        /// it.
        /// </summary>
        [SerializeField]
        private ShowGUIFor showGUIFor;

        [Header("GUI Elements")]
        /// <summary>
        /// the title for the modal
        /// </summary>
        public Text titleLabel;
        /// <summary>
        /// the description text
        /// </summary>
        public Text descriptionLabel;
        /// <summary>
        /// the yes button the user clicks
        /// </summary>
        public Button yesButton;
        /// <summary>
        /// the no button the user clicks
        /// </summary>
        public Button noButton;
        /// <summary>
        /// alias for setting a colour
        /// </summary>
        public Image yesImage;
        /// <summary>
        /// alias for setting a colour
        /// </summary>
        public Image noImage;
        /// <summary>
        /// this default colour for the yes button
        /// </summary>
        public Color yesDefaultColor;
        public Color noDefaultColor;
        public bool dontDestroyOnLoad = true;



        #region Unity3d methods

        /// <summary>
        /// Only the first instance claims the static slot. Later copies keep running but are not
        /// reachable through instance.
        /// </summary>
        void Awake()
        {
            if (instance == null)
            {
                instance = this;
                if (dontDestroyOnLoad)
                {
                    // Keeps the modal alive across scene loads so instance stays valid after a
                    // scene change.
                    DontDestroyOnLoad(gameObject);
                }
            }
        }
        #endregion

        public void HideGUI()
        {
            showGUIFor.HideGUI();
        }
        /// <summary>
        /// Shortest overload: no countdown, no action for the no button, and the default colours.
        /// </summary>
        public void ShowGUI(float _duration, string _title, string _description, UnityAction _yesAction)
        {
            ShowGUI(_duration, 0, false, _title, _description, _yesAction);
        }
        public void ShowGUI(float _duration, float _countDownValueSeconds, bool _showCountDown, string _title, string _description, UnityAction _yesAction)
        {
            ShowGUI(_duration, _countDownValueSeconds, _showCountDown, _title, _description, _yesAction, null);
        }
        public void ShowGUI(float _duration, float _countDownValueSeconds, bool _showCountDown, string _title, string _description, UnityAction _yesAction, UnityAction _noAction)
        {
            ShowGUI(_duration, _countDownValueSeconds, _showCountDown, _title, _description, _yesAction, _noAction, yesDefaultColor, noDefaultColor);
        }
        /// <summary>
        /// The colour parameters are accepted but not applied anywhere in this method.
        /// </summary>
        public void ShowGUI(float _duration, float _countDownValueSeconds, bool _showCountDown, string _title, string _description, UnityAction _yesAction, UnityAction _noAction, Color yesColor, Color noColor)
        {
            showGUIFor.ShowGUI(_duration, _countDownValueSeconds, _showCountDown);
            titleLabel.text = _title;
            descriptionLabel.text = _description;
            // Old listeners are cleared first, so repeated calls never stack actions from an
            // earlier dialog on the same button.
            yesButton.onClick.RemoveAllListeners();
            if (_yesAction != null)
            {
                yesButton.onClick.AddListener(_yesAction);
            }
            // A null no action leaves the no button with no listeners at all.
            noButton.onClick.RemoveAllListeners();
            if (_noAction != null)
            {
                noButton.onClick.AddListener(_noAction);
            }
        }
        
    }
}
