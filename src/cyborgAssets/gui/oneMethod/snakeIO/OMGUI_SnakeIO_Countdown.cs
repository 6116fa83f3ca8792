/*
 * Shows a titled countdown panel through ShowGUIFor. The first singleton instance is kept, and it
 * is carried across scene loads only when it is a root object.
 */
using UnityEngine;
using Assets.com.cyborgAssets.gui.oneMethod.core;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.gui.oneMethod.snakeIO
{
    public class OMGUI_SnakeIO_Countdown : MonoBehaviour
    {
        /// <summary>
        /// http://wiki.unity3d.com/index.php?title=Singleton
        /// </summary>
        public static OMGUI_SnakeIO_Countdown instance;

        [SerializeField]
        private ShowGUIFor showGUIFor;


        [Header("GUI Elements")]
        public Text titleLabel;


        public bool isSingleton = true;
        public bool dontDestroyOnLoad = true;

        #region Unity3d methods

        void Awake()
        {
            // Later copies neither replace instance nor get destroyed.
            if (isSingleton && instance == null)
            {
                instance = this;
                if (dontDestroyOnLoad)
                {
                    if ( this.transform.root == this.transform)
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
        public void ShowGUI(float _duration, string title)
        {
            // The same value is both the display time and the countdown length, so the visible
            // countdown runs for the whole time the panel is shown.
            showGUIFor.ShowGUI(_duration, _duration, true);
            titleLabel.text = title;
        }

    }
}
