/*
 * Shows a loading panel by passing the given duration to ShowGUIFor with no countdown and a fourth
 * argument of true. The first singleton instance is kept across loads.
 */
using UnityEngine;
using Assets.com.cyborgAssets.gui.oneMethod.core;

namespace Assets.com.cyborgAssets.gui.oneMethod.windows
{
    public class OMGuiLoadingMinTime : MonoBehaviour
    {
        public static OMGuiLoadingMinTime instance;

        public ShowGUIFor showGUIFor;
        public bool isSingleton = true;
        public bool dontDestroyOnLoad = true;
        #region Unity3d methods

        void Awake()
        {
            if (isSingleton && instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
        }
        #endregion

        public void ShowGUI(float _minDuration)
        {
            showGUIFor.ShowGUI(_minDuration, 0, false, true);
        }

    }
}
