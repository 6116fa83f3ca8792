/*
 * Drives a trailer snake from a timeline point and provides editor controls for recording and
 * playing back timelines. Awake stores the timeline point's pose. ApplyTimelineSnakeSO overwrites
 * both that point and the stored pose from a TimelineSnakeSO_SnakerIO asset, and
 * RecordAndStartTimeline puts the point back at the stored pose before starting the timeline in
 * record mode. UpdateMine snaps the snake head to the point when it strays too far, and skins are
 * applied through snakeSkinModule, with appliedSkin recording whether one was already set.
 */
namespace Assets.com.DalteNo.snakeIO.snake
{
    using Assets.com.DalteNo.snakeIO.snakeSkins;
    using Assets.com.DalteNo.snakeIO.trailer;
    using UnityEngine; 

    public class SnakeTimelineModule : MonoBehaviour
    {
        public SnakeRefsCore snakeRefsCore;
        public Animator animatorMine;
        public enum ControlsEnum
        {
            Transform,
            VirtualJoystick
        }

        public ControlsEnum controlsType;

        [Tooltip("Only works if game object is selected")]
        public TimelineSnakeSO_SnakerIO timelineSnakeSO;

        public int aiOrder;
        public SnakeSkinSO trailerSkin;
        public SnakeSkinSO trailerSkinGreenGround;

        #region For Recording

        [Header("For recording")]
        public AnimationClip clip;

        #endregion

        #region Public for debug

        [Header("public for debug")]
        public Vector3 previousPosition;
        public Vector3 positionAwake;
        public Quaternion rotationAwake;

        public bool record;
        public bool appliedSkin;
        #endregion

        #region For Testing
        [Header("For testing")]
        public string testString; 
        public TimelineSnakeSO_SnakerIO lastSelectedTimelineSnakeSO;
        #endregion 
        #region Editoronly
        [Header("Editor")]   

        [TextArea]
        public string hotKeys = "- Gameobject must be selected \n- space = record \n- s = trySave & start timeline \n- f = copy pos to timelineSO & awake ";

        [SerializeField] private Vector3 positionWorldSpace;
        [SerializeField] private Vector3 eulerAnglesWorldSpace;

        public float smoothing = 5;
        public bool deActivateInTimelineMode = true;
        public int timelineLength = 15;
        public float speed = 12;
        public int maxLength = 60;

        #region Recording camera
        [Header("Recording camera")]
        public bool autoFocusCamera = true;
        public int zoomOut = 15; 
        #endregion

        #region others
        private bool saveClipOnDisable = true;
        #endregion

        #endregion

        #region Methods

        private void Start()
        {
            InitializeRecorder();
        }
        private void InitializeRecorder()
        {
        }
        private void OnDisable()
        {
            if (saveClipOnDisable)
            {
                SaveClipActions();
            }
        }
        private void SaveClipActions()
        {
        }
        /// <summary>
        /// The pose captured here is what RecordAndStartTimeline resets to, until
        /// ApplyTimelineSnakeSO replaces it.
        /// </summary>
        private void Awake()
        {
            positionAwake = snakeRefsCore.timelinePoint.position;
            rotationAwake = snakeRefsCore.timelinePoint.rotation;
        }

        /// <summary>
        /// Example: a head 6 units from the point moves the whole snake there at once through
        /// MoveSnakeToImmediate. At 5 units or less, nothing happens in this method.
        /// </summary>
        public void UpdateMine()
        {
            Transform timelinePoint = snakeRefsCore.timelinePoint;
            Transform snakeHead = snakeRefsCore.snakeHeadModule.transform;

            //Teleport head using timeline to prevent sudden movement up to certain distance
            Vector3 timelinePosition = timelinePoint.position;
            float distance = Vector3.Distance(timelinePosition, snakeHead.position);
            if (distance > 5)
            {
                snakeRefsCore.snakeModule.MoveSnakeToImmediate(timelinePosition);
            }
        }


        #region EditorFunctions

        /// <summary>
        /// Resets the point to the stored pose, marks recording and disables animatorMine. It then
        /// starts the timeline immediately with the manager in record mode.
        /// </summary>
        [EditorButton]
        public void RecordAndStartTimeline()
        {
            saveClipOnDisable = true;
            SaveClipActions();

            InitializeRecorder();

            //Reset clip
            snakeRefsCore.timelinePoint.position = positionAwake;
            snakeRefsCore.timelinePoint.rotation = rotationAwake;

            record = true;
            animatorMine.enabled = false;
            TimelineManagerTrailerSnakeIO.instance.recordMode = true;
            TimelineManagerTrailerSnakeIO.instance.StartTimelineImmediate();
        }

        /// <summary>
        /// Clears the record flag, so TrySave_StartTimeline will not call SaveRecordNow afterwards.
        /// </summary>
        [EditorButton]
        public void CancelRecord()
        {
            saveClipOnDisable = false;
            record = false;
            InitializeRecorder();
        }

        [EditorButton]
        public void SaveRecordNow()
        {
            saveClipOnDisable = false;
            record = false;
            SaveClipActions();
        }

        [EditorButton]
        public void Space1()
        {

        }
        [EditorButton]
        public void Space2()
        {

        }
        [EditorButton]
        public void Space3()
        {

        }
        [EditorButton]
        public void Space4()
        {

        }

        /// <summary>
        /// Only runs in play mode. It re-enables animatorMine, ends recording if it was on, and
        /// then restarts the timeline with a delay and record mode off.
        /// </summary>
        [EditorButton]
        public void TrySave_StartTimeline()
        {
            if (!UnityEngine.Application.isPlaying)
            {
                UnityEngine.Debug.LogFormat("Not playing, will return");
                return;
            }
            animatorMine.enabled = true;

            if (record)
            { 
               
                SaveRecordNow();
            }

            TimelineManagerTrailerSnakeIO.instance.recordMode = false;
            TimelineManagerTrailerSnakeIO.instance.StartTimelineWithDelay();
        }
        /// <summary>
        /// Returns false once any skin has been applied, including through ApplySkin or
        /// ApplySkinGreenGround. The flag is set before the attempt, so a null trailerSkin still
        /// uses up the one try.
        /// </summary>
        public bool TryApplySkinDefault()
        {
            if (appliedSkin)
            {
                return false;
            }
            appliedSkin = true;
            ApplySkinDefault();

            return true;
        }
        public void ApplySkinDefault()
        {
            ApplySkin(trailerSkin);
        }
        public void ApplySkinGreenGround()
        {
            ApplySkin(trailerSkinGreenGround);
        }
        /// <summary>
        /// A null skin is ignored and leaves appliedSkin as it was.
        /// </summary>
        public void ApplySkin(SnakeSkinSO skin)
        {
            if (skin == null)
                return;

            appliedSkin = true;
            snakeRefsCore.snakeSkinModule.ApplySkin(skin);
        }
        /// <summary>
        /// Copies an asset's settings into this component. Position and euler angles go to both the
        /// timeline point and the stored pose, and the skin, smoothing, deactivation flag, lengths
        /// and speed replace the matching fields. The asset must not be null.
        /// </summary>
        public void ApplyTimelineSnakeSO(TimelineSnakeSO_SnakerIO timelineSnakeSO)
        {

            //Apply for debug
            testString = timelineSnakeSO.testString;
            lastSelectedTimelineSnakeSO = timelineSnakeSO;

            this.timelineSnakeSO = timelineSnakeSO;

            snakeRefsCore.timelinePoint.position = timelineSnakeSO.position;
            positionAwake = timelineSnakeSO.position;
            snakeRefsCore.timelinePoint.eulerAngles = timelineSnakeSO.eulerAngles;
            rotationAwake = Quaternion.Euler(timelineSnakeSO.eulerAngles);

            trailerSkin = timelineSnakeSO.trailerSkin;
            smoothing = timelineSnakeSO.smoothing;
            deActivateInTimelineMode = timelineSnakeSO.deactivate;
            timelineLength = timelineSnakeSO.snakeLength;
            maxLength = timelineSnakeSO.maxLength;
            speed = timelineSnakeSO.snakeSpeed;
        }
        #endregion
        #endregion
    }
}
