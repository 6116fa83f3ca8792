/*
 * Turns a canvas object on and off. When isSimpleSingleton is set, the static instance field holds
 * whichever instance woke last.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.gui.oneMethod.snakeIO
{
    public class OMGUI_SnakeIO_BannerAdBlackBar : MonoBehaviour
    {
        public static OMGUI_SnakeIO_BannerAdBlackBar instance;

        public GameObject canvasGO;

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
        public void ShowGUI()
        {
            canvasGO.SetActive(true);
        }
        public void HideGUI()
        {
            canvasGO.SetActive(false);
        }
    }
}
