/*
 * Shows short floating score labels at world or viewport positions, cycling through a fixed pool
 * of OneMethodGuiScoreUpModule panels. Each request takes the next slot in the pool, writes the
 * texts and places the panel at the screen projection of the world point. It then runs two chained
 * DOTween moves, a rise and then a settle, and disables the panel at the end. Slots are reused in
 * order whether or not they are still animating. The overloads only supply preset offsets,
 * durations and the bounce choice to the full ShowScoreUp.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Assets.com.cyborgAssets.gui.oneMethod
{
    public class OneMethodGUIScoreUpCanvas : MonoBehaviour
    {
        public static OneMethodGUIScoreUpCanvas instance;

        [Header("Public for debug")]
        public OneMethodGuiScoreUpModule activeScoreUpModule;
        public bool disableOnStart;

        [Header("the pool of score panels to use")]
        [SerializeField]
        private OneMethodGuiScoreUpModule[] scoreUpModulesArray;

        /// <summary>
        /// Index of the next slot to hand out; GetScoreUpModule wraps it to 0 once it passes the
        /// end.
        /// </summary>
        private int arrayIndex = 0;

        [Header("Auto refs")]
        public Camera mainCameraMine;

        [Header("Test")]
        public Vector3 testWorldPos;
        public string testLabelString;
        public string testScoreString;
        public bool testMoveDown;
        public Vector3 testDeltaMovement;
        public float testMovementDuration;
        public float testStillDuration;
        //to allow other classes to access it, and to make sure it continues excisting
        public bool isSimpleSingleton = true;
        public bool dontDestroyOnLoad = true;
        public bool disableOnAwake = true;

        public float bounceDownValue = -1.0f;
        private void Awake()
        {
            if (isSimpleSingleton)
            {
                // Each instance that wakes overwrites the static reference, so the newest one
                // wins.
                instance = this;
            }
            // The camera is cached once, so all projections use whichever camera was main at
            // Awake.
            mainCameraMine = Camera.main;

            if (disableOnAwake)
            {
                HideGUI();
            }
        }

        private void Start()
        {
            if (disableOnStart)
            {
                HideGUI();
            }
        }

        public void HideGUI()
        {
            for (int i = 0; i < scoreUpModulesArray.Length; i++)
            {
                scoreUpModulesArray[i].DisableGUI();
            }
        }

        public void ShowScoreUp(Vector3 _worldSpacePos, string _label, string _score)
        {
            ShowScoreUp(_worldSpacePos, _label, _score, true);
        }

        public void ShowScoreUp(Vector3 _worldSpacePos, string _label, string _score, bool moveDown)
        {
            // Default preset: rise one world unit in 0.4 s, then spend 0.4 s moving to the settle
            // point.
            ShowScoreUp(_worldSpacePos, _label, _score, new Vector3(0, 1f, 0), .4f, .4f, moveDown);
        }

        public void ShowScoreUpBlocks48(Vector3 _worldSpacePos, string _label, string _score)
        {
            // Rises half a unit in 1.5 s; the second tween lasts 0 s and goes to the same point,
            // so the panel disables as soon as the rise ends.
            ShowScoreUp(_worldSpacePos, _label, _score, new Vector3(0, .5f, 0), 1.5f, 0f,false);
        }

        public void ShowScoreUpCrashCar(Vector3 _worldSpacePos, string _label, string _score, bool moveDown)
        {
            ShowScoreUp(_worldSpacePos, _label, _score, new Vector3(0, .5f, 0), .4f, .2f, moveDown);
        }

        public void ShowScoreUpViewPort(Vector3 viewPort, string _label, string _score)
        {
            // The 10 in z is added after the viewport point becomes a world point, so the end
            // point also moves 10 world units along z.
            ShowScoreUpViewPort(viewPort, _label, _score, new Vector3(0, 0.5f, 10), 1.5f, 0f, false);
        }

        public void ShowScoreUpViewPort(Vector3 viewPort, string _label, string _score, Vector3 _deltaMovement, float _movementDuration, float _stillDuration, bool moveDown)
        {
            // ViewportToWorldPoint takes viewPort.z as the distance in front of the camera, in
            // world units.
            Vector3 _worldSpacePos = mainCameraMine.ViewportToWorldPoint(viewPort);

            ShowScoreUp(_worldSpacePos, _label, _score, _deltaMovement, _movementDuration, _stillDuration, moveDown);
        }

        public void ShowScoreUp(Vector3 _worldSpacePos, string _label, string _score, Vector3 _deltaMovement, float _movementDuration, float _stillDuration)
        {
            ShowScoreUp(_worldSpacePos, _label, _score, _deltaMovement, _movementDuration, _stillDuration, true);
        }

        public void ShowScoreUp(Vector3 _worldSpacePos, string _label, string _score, Vector3 _deltaMovement, float _movementDuration, float _stillDuration, bool moveDown)
        {
            // Taking a slot also records it as activeScoreUpModule.
            OneMethodGuiScoreUpModule scoreUpModule = GetScoreUpModule();
            scoreUpModule.scoreLabel.text = _label;
            scoreUpModule.scoreValueLabel.text = _score;

            // Rewinds tweens left on this reused panel before it is placed, so an earlier
            // animation does not keep moving it.
            scoreUpModule.rectTransformMine.DORewind(true);

            // Start and end positions are screen-pixel projections from the cached camera,
            // assigned straight to the RectTransform.
            Vector3 startPoint = mainCameraMine.WorldToScreenPoint(_worldSpacePos);
            scoreUpModule.rectTransformMine.position = startPoint;

            // The offset is in world units and is projected afterwards: from (0,0,0) with the
            // default (0,1,0), the panel rises to the projection of (0,1,0).
            Vector3 endPoint = _worldSpacePos + _deltaMovement;
            Vector3 screenEndPointRaw = mainCameraMine.WorldToScreenPoint(endPoint);
            Vector3 endPointForDownTravel;
            if (moveDown)
            {
                // With bounceDownValue at -1 and the default offset, the settle point is back at
                // (0,0,0), so the panel rises one unit and then drops back.
                endPointForDownTravel = endPoint + new Vector3(0, bounceDownValue);
            }
            else {
                endPointForDownTravel = endPoint;
            }

            Vector3 waitPosition = mainCameraMine.WorldToScreenPoint(endPointForDownTravel);
            // Only the second tween's completion disables the panel, so the panel stays visible
            // for the sum of both durations.
            scoreUpModule.rectTransformMine.DOMove(screenEndPointRaw, _movementDuration).OnComplete(() => {
                scoreUpModule.rectTransformMine.DOMove(waitPosition, _stillDuration).OnComplete(() => {
                    scoreUpModule.DisableGUI();
                });
            });

            // Enabling happens last, so the texts and start position are already set when the
            // labels appear.
            scoreUpModule.EnableGUI();
        }

        public OneMethodGuiScoreUpModule GetActiveScoreUpModule() {
            // If no panel has been shown yet, this logs an error and reserves the next slot, which
            // also moves the pool index forward.
            if (activeScoreUpModule == null) {
                Debug.LogError("No active score up module, call this method after showing a scoreup, will return next score up instead");
                activeScoreUpModule = GetScoreUpModule();
            }
            return activeScoreUpModule;
        }

        private OneMethodGuiScoreUpModule GetScoreUpModule()
        {
            // Wraps to the first slot, so with 3 panels the order is 0, 1, 2, 0. The pool must
            // hold at least one panel, because index 0 is read after wrapping.
            if (arrayIndex >= scoreUpModulesArray.Length)
            {
                arrayIndex = 0;
            }
            OneMethodGuiScoreUpModule detailedFTUEModule= scoreUpModulesArray[arrayIndex];

            activeScoreUpModule = detailedFTUEModule;
            arrayIndex++;
            return detailedFTUEModule;
        }

        [EditorButton]
        void TestShowScoreUpWithTestParams()
        {
            ShowScoreUp(this.testWorldPos, this.testLabelString, this.testScoreString, this.testDeltaMovement, this.testMovementDuration, this.testStillDuration, this.testMoveDown);
        }

        [EditorButton]
        void TestShowScoreUp()
        {
            ShowScoreUp(Vector3.zero, "Hello", "+3");
        }

        [EditorButton]
        void TestShowScoreUpDetailed()
        {
            // The offset (0,200) is in world units before projection, not in pixels.
            ShowScoreUp(Vector3.zero, "Hello", "+3",new Vector3(0, 200), 1.0f, 2.0f);
        }
    }
}
