/*
 * While deactivateOnUpdate is set, switches a camera object off on every Update, so switching it
 * on elsewhere lasts only until this component's next Update. Awake stores the latest instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.gui.oneMethod.snakeIO
{
    public class OMGUI_SnakeIO_GUIRenderDelayBugSolver : MonoBehaviour
    {
        /// <summary>
        /// http://wiki.unity3d.com/index.php?title=Singleton
        /// </summary>
        public static OMGUI_SnakeIO_GUIRenderDelayBugSolver instance;

        public GameObject cameraGameObject;
        public bool isSimpleSingleton = true;
        public bool deactivateOnUpdate = true;
        #region Unity3d methods

        void Awake()
        {
            if (isSimpleSingleton)
            {
                instance = this;
            }
        }
        void Update()
        {
            if (deactivateOnUpdate)
            {
                cameraGameObject.SetActive(false);
            }
        }
        #endregion
    }
}
