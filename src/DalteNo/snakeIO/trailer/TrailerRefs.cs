/*
 * Scene-wide singleton that holds references to the trailer tools, so other code such as
 * TrailerManager can reach them through TrailerRefs.instance.
 */
using Assets.com.DalteNo.snakeIO.managers.ABTests.syncTransforms;
using Assets.com.DalteNo.snakeIO.managers.editorManagers;
using Assets.com.DalteNo.snakeIO.trailer.choreographySystem;
using Assets.com.DalteNo.snakeIO.trailer.profiling;
using Assets.com.DalteNo.snakeIO.trailer.voodooCreative;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.trailer
{
    public class TrailerRefs : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake only when isSimpleSingleton is true; if several such components exist, the
		/// last Awake wins.
		/// </summary>
		public static TrailerRefs instance;

        //Managers
        public TrailerManager trailerManager;
        public TimelineManagerTrailerSnakeIO timelineManagerTrailerSnakeIO;
        public VoodooCreativeDashboard voodooCreativeDashboard;
        public VoodooCameraDashboard voodooCameraDashboard;
        public TimelinePlayer timelinePlayer;

        [Header("Temp refs")]
        public ABTest_SyncTransforms aBTest_SyncTransforms;

        [Header("Profiling")]
        public MovementProfiler_SnakerIO movementProfiler_SnakerIO;

        public GameObject tutorialCanvas;
        public EditorManagerSnakeIO editorManager;

        public bool isSimpleSingleton = true;

        [Header("Auto")]
        public bool autoRefs = true;

        void Awake()
        {
            if (isSimpleSingleton)
                instance = this;

            // Looks both objects up by tag; the EditorManager-tagged object must exist and carry
            // EditorManagerSnakeIO.
            if (autoRefs)
            {
                tutorialCanvas = GameObject.FindGameObjectWithTag("TutorialCanvas_GO");
				editorManager = GameObject.FindGameObjectWithTag("EditorManager").GetComponent<EditorManagerSnakeIO>();
			}
        }
    }
}
