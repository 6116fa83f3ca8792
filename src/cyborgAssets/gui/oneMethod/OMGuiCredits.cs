/*
 * Shows and hides a credits panel through a serialized ShowGUIFor component. The first instance to
 * wake with isSingleton set is stored in the static instance field. ShowGUI with no arguments
 * forwards a fixed, very large duration and starts no countdown.
 */
using UnityEngine;
using Assets.com.cyborgAssets.gui.oneMethod.core;
using UnityEngine.UI;

namespace Assets.com.cyborgAssets.gui.oneMethod
{
    public class OMGuiCredits : MonoBehaviour
    {
        public static OMGuiCredits instance;

        [SerializeField]
        private ShowGUIFor showGUIFor;

        public bool isSingleton = true;
        public bool dontDestroyOnLoad = true;
        #region Unity3d methods

        /// <summary>
        /// http://wiki.unity3d.com/index.php?title=Singleton
        /// </summary>
        void Awake()
        {
            // The first copy wins: later copies leave instance untouched and are not destroyed.
            if (isSingleton && instance == null)
            {
                instance = this;
                if (dontDestroyOnLoad)
                {
                    //make sure that the canvas is root of THIS game object
                    if (this.transform.root == this.transform)
                    {
                        // Unity keeps only root objects across loads, hence the root check; a
                        // nested panel stays with its scene.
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
        public void ShowGUI()
        {
            ShowGUI(100000000);
        }
        public void ShowGUI(float _duration)
        {
            showGUIFor.ShowGUI(_duration, 0, false);

        
        }
    }
}
