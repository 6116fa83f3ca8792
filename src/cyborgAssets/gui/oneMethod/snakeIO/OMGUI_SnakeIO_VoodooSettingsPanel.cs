using UnityEngine;
using Assets.com.cyborgAssets.gui.oneMethod.core;

namespace Assets.com.cyborgAssets.gui.oneMethod.snakeIO
{
    /// <summary>
    /// The settings screen of the publisher's panel, opened from the main menu; its close button
    /// calls HideGUI.
    /// </summary>
    public class OMGUI_SnakeIO_VoodooSettingsPanel : MonoBehaviour
    {
        public static OMGUI_SnakeIO_VoodooSettingsPanel instance;

        [SerializeField]
        private ShowGUIFor showGUIFor;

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

        public void HideGUI()
        {
            showGUIFor.HideGUI();
        }
        public void ShowGUI()
        {
            // Shown until its close button hides it.
            showGUIFor.ShowGUI();
        }
    }
}
