/*
 * Moves one snake: each Move call picks normal or boosted speed, turns the head toward a target
 * point, steps the head forward on the horizontal plane and then makes the body follow, either by
 * easing every part toward the one ahead or by handing off to SnakeModule_MoveHeadOnly. bodyParts
 * and snakeBodyParts are parallel lists with the head at index 0, and nearly every method reads
 * index 0, so Start must have filled them first. Start spawns the head (when autoCreateHead), asks
 * the size module for beginSize parts and fills the position buffer. Update and FixedUpdate then
 * do the gradual head turn and clear the head's physics velocity between Move calls.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Assets.com.cyborgAssets.dataTypes.arrays;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.snake;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.DalteNo.snakeIO.snake
{
    public class SnakeModule : MonoBehaviour
    {

        public SnakeRefsCore snakeRefsCore;


        public Transform headPoint;

        /// <summary>
        /// Head transform at index 0, then body parts in order from the head;
        /// SnakeModule_MoveHeadOnly reorders this list and snakeBodyParts together, so the same
        /// index must mean the same part in both.
        /// </summary>
        [NotReorderable]
        public List<Transform> bodyParts;
        [NotReorderable]
        public List<SnakeBodyPart> snakeBodyParts;
        /// <summary>
        /// Number of times Start calls the size module's AddBodyPart.
        /// </summary>
        public int beginSize;


        [Header("Movement")]
        public SnakeMovementEnum snakeMovementType;

        public LerpBodyPartsMethod lerpBodyPartsMethod;


        [Header("Lerp body parts movement")]
        public bool lerpBodyPieces;


        [Header("Depricated - i think")]
        public bool moveByRigidbody;



        [Tooltip("Used to avoid walls & collect energy")]
        public float AI_DEFAULT_TOUCH_ROTATION_SPEED = 400;
        [Tooltip("Used to avoid other snakes")]
        public float AI_ESCAPE_ROTATION_SPEED = 300;


        /// <summary>
        /// Helper transform that Move places at the head's horizontal position and aims at the
        /// target; when gradualRotation is on, Update turns the head toward its rotation instead of
        /// snapping.
        /// </summary>
        public Transform pointToLookAtGradually;
        Quaternion targetRotation;


        [Header("Pricese algorithm")]
        public bool usePreciseAlgorithm;
         


        [TextArea]
        public string note = "- if there is jitter: ensure the game is at 60 fps & in full screen, ( if scene view is showing, it really destroys fps )";


        float dis;

        Transform curBodyPart, prevBodyPart;

        Rigidbody headRigidBody;
        Vector3 startPosition;


        [Header("Set By Remote Settings")]
        public float AIMaximumSpeed = 16;



        [SerializeField] float speed = 10;

        /// <summary>
        /// Assigning through this property also recomputes doubleSpeedValue; writing the serialized
        /// field directly does not, until Awake or the next set.
        /// </summary>
        public float Speed {
            get { 
                return speed; 
            }

            set
            {
                speed = value;
                UpdateDoubleSpeed();
            }
        }

        /// <summary>
        /// Boost multiplier: with speed 10 and ratio 1.7, doubleSpeedValue becomes 17.
        /// </summary>
        public float doubleSpeedRatio = 1.7f;
        [Tooltip("Used by SnakeSizeManager.cs to limit speed when eating energy")]
        public float maximumSpeed = 17;


        [Header("Auto")]
        public float doubleSpeedValue = 17;

        [Header("Gradual rotation")]
        [Tooltip("Only works if movementType != arrows")]
        public bool gradualRotation = true;

        [Tooltip("actual value used in calculations - also used for local player")]
        [SerializeField] float touchRotationSpeed = 400;
        public bool zeroVelocityEveryFrame = true;

        [Tooltip("Used for arrows")]
        public float rotationSpeed = 50;
        /// <summary>
        /// Capacity of positionsListFake; Start fills every slot with the head position.
        /// </summary>
        public int fakeListLength = 5000;
        /// <summary>
        /// Divisor in the follow lerp factor, so a smaller value makes parts catch up faster.
        /// </summary>
        public float minDistanceToHead = .25f;
        public float minRecordDistance = .1f;
        public float distanceBetweenPieces = 1;


        public bool autoCreateHead = true;



        [Header("Editor params")]
        public bool testAddHeadRemoveOld = true;



        public FakeListArrayVector3Cyborg positionsListFake;
        Vector3 previousHeadPos;


        [Header("Auto assigned At Awake")]
        public float minDistanceToHeadAwake = .25f;
        public float minRecordDistanceAwake = .1f;
        public float distanceBetweenPiecesAwake = 1;


        /// <summary>
        /// Takes the starting snapshots and computes doubleSpeedValue from the serialized speed
        /// before any Move call.
        /// </summary>
        void Awake()
        {
            minDistanceToHeadAwake = minDistanceToHead;
            minRecordDistanceAwake = minRecordDistance;
            distanceBetweenPiecesAwake = distanceBetweenPieces;
            UpdateDoubleSpeed();
        }


        public void UpdateDoubleSpeed()
        {
            doubleSpeedValue = doubleSpeedRatio * Speed;
        }

        [EditorButton]
        void InitializeFirstPieceAsHead()
        {
            InitializeHead(bodyParts[0].gameObject);
        }


        /// <summary>
        /// Wires the head into the shared refs; the head object needs SnakeHeadModule, SnakeHeadVFX
        /// and Rigidbody, and a missing SnakeHeadModule throws at the Initialize call.
        /// </summary>
        void InitializeHead(GameObject headGameObject)
        {
            SnakeHeadModule snakeHeadModule = headGameObject.GetComponent<SnakeHeadModule>();
            snakeHeadModule.Initialize(this.snakeRefsCore);
            this.snakeRefsCore.snakeHeadModule = snakeHeadModule;
            this.snakeRefsCore.snakeHeadVFX = snakeHeadModule.GetComponent<SnakeHeadVFX>();
            this.headRigidBody = snakeHeadModule.GetComponent<Rigidbody>();
        }


        [EditorButton]
        void TestAddHead()
        {
            if (snakeRefsCore.snakeHeadModule != null)
            {
                snakeRefsCore.snakeHeadModule.gameObject.SetActive(false);
            }

            GameObject headGameObject = null;
            if (snakeRefsCore.snakeHeadModule != null)
            {
                headGameObject = snakeRefsCore.snakeHeadModule.gameObject;
            }

            GameObject newHeadGameObject = Instantiate(snakeRefsCore.headPrefab, parent: this.transform);
            newHeadGameObject.transform.position = headPoint.position;
            if(testAddHeadRemoveOld && bodyParts.Count > 0)
            {
                bodyParts[0] = newHeadGameObject.transform;
            }
            else
            {
                bodyParts.Add(newHeadGameObject.transform);
            }



            if(testAddHeadRemoveOld && snakeBodyParts.Count > 0)
            {
                snakeBodyParts[0] = newHeadGameObject.GetComponent<SnakeBodyPart>();
            }
            else
            {
                snakeBodyParts.Add(newHeadGameObject.GetComponent<SnakeBodyPart>());
            }
            

            InitializeHead(newHeadGameObject);
            
        }

        void Start()
        {
            
            // Existing parts are only deactivated, not destroyed, and both lists are cleared so
            // the new head lands at index 0.
            if (autoCreateHead)
            {
                for (int i = 0; i < bodyParts.Count; i++)
                {
                    if (bodyParts[i] != null)
                    {
                        bodyParts[i].gameObject.SetActive(false);
                    }
                }

                bodyParts.Clear();
                snakeBodyParts.Clear();
                

                GameObject headGameObject = Instantiate(snakeRefsCore.headPrefab, parent: this.transform);
                SnakeHeadModule snakeHeadModule = headGameObject.GetComponent<SnakeHeadModule>();
                headGameObject.transform.position = headPoint.position;
                bodyParts.Add(headGameObject.transform);
                snakeBodyParts.Add(snakeHeadModule.snakeBodyPart);



                InitializeHead(headGameObject);


                // Only the local player's camera follows this head, targeting its 3D model
                // transform.
                if(snakeRefsCore.playerType == PlayerType.LocalPlayer)
                {
                    com.cyborgAssets.camera.CameraFollowCyborg.instance.target = snakeHeadModule.snakeHead3DModelTransform;
                    com.cyborgAssets.camera.CameraFollowCyborg.instance.StartMine();
                }
            }

            if (snakeRefsCore.playerType == PlayerType.AI)
            {
                snakeRefsCore.snakeSkinModule.ApplySkinRandom();
            }




            // Runs whether or not the head was auto-created, so bodyParts must hold at least the
            // head here.
            SnakeBodyPart firstSnakeBodyPart = bodyParts[0].gameObject.GetComponent<SnakeBodyPart>();
            firstSnakeBodyPart.indexInArray = 0;
            firstSnakeBodyPart.snakeRefsCore = snakeRefsCore;

            // Growth goes through the size module, which handles the lists.
            for (int i = 0; i < beginSize; i++)
            {
                snakeRefsCore.snakeSizeModule.AddBodyPart();
            }

            previousHeadPos = bodyParts[0].position;
            // The buffer is made after the parts exist and every slot is filled with the head
            // position, so no slot starts unset.
            positionsListFake = new FakeListArrayVector3Cyborg(fakeListLength);

            for (int i = 0; i < positionsListFake.length; i++)
            {
                positionsListFake.AddItem(bodyParts[0].position);
            }


            // Re-read from bodyParts[0] because the head may not have come through InitializeHead
            // when autoCreateHead is off.
            headRigidBody = bodyParts[0].gameObject.GetComponent<Rigidbody>();
            startPosition = bodyParts[0].position;
        }



        /// <summary>
        /// Teleport: the head keeps its height (MoveHeadOnlyTo drops y from the move) while every
        /// other part is stacked on targetPosition including y. SyncTransforms runs when auto sync
        /// is off so physics queries see the new positions at once.
        /// </summary>
        public void MoveSnakeToImmediate(Vector3 targetPosition)
        {
            MoveHeadOnlyTo(targetPosition);

            for (int i = 1; i < bodyParts.Count; i++)
            {
                bodyParts[i].position = targetPosition;
            }

            if (!Physics.autoSyncTransforms)
            {
                Physics.SyncTransforms();
            }

        }


        /// <summary>
        /// Converts joystick input into a world point using the camera's forward and right. Five
        /// units along the same direction are added, so even a small input aims well ahead.
        /// Example: camera forward (0,0,1), input (0,0.2): movement (0,0,0.2), look offset
        /// (0,0,5.2).
        /// </summary>
        public void MoveLookAtUIDirectionFromCamera(Vector2 uiDirection, bool doubleSpeed)
        {
            Vector3 headPos = bodyParts[0].position;

            Vector3 directionMovement = ManagersRefs.instance.mainCamera.transform.forward * uiDirection.y;
            directionMovement += ManagersRefs.instance.mainCamera.transform.right * uiDirection.x;


            Vector3 directionLook = directionMovement + (directionMovement.normalized * 5.0f);
            Vector3 positionToLooKAt = headPos + directionLook;
            Move(positionToLooKAt, false, doubleSpeed,true); 
        }


        /// <summary>
        /// direction.y is applied to world z, so the 2D input lies on the ground plane.
        /// </summary>
        public void MoveLookAtDirectionFromHead(Vector2 direction)
        {
            Vector3 positionToLooKAt = bodyParts[0].position;
            positionToLooKAt.x += direction.x;
            positionToLooKAt.z += direction.y;
            Move(positionToLooKAt, false, false, true);
        }
        

        public Transform GetHead()
        {
            return this.bodyParts[0];
        }

        /// <summary>
        /// The target lies two units along the head's own forward, so the heading stays as it is.
        /// </summary>
        public void MoveForward(bool doubleSpeed = false)
        {
            Vector3 positionToMoveAndRotateTo = bodyParts[0].transform.position + bodyParts[0].transform.forward * 2;
            Move(positionToMoveAndRotateTo, false, doubleSpeed, true);
        }


        /// <summary>
        /// Arrow control rotates the head inside Move, so the gradual turn is skipped.
        /// RotateTowards caps the turn per frame: 400°/s at 60 fps is about 6.7° a frame.
        /// </summary>
        void Update()
        {
            if (snakeRefsCore.snakeController.movementType == SnakeController.MovementTypeEnum.arrows)
                return;

            if (gradualRotation)
            {
                this.bodyParts[0].rotation = Quaternion.RotateTowards(this.bodyParts[0].rotation, this.pointToLookAtGradually.rotation, touchRotationSpeed * Time.deltaTime);
            }
        }




        /// <summary>
        /// Same turning step as Update; calling it in a frame where Update also runs turns the head
        /// twice.
        /// </summary>
        public void GraduallyLookAtPointToLookAtRotation()
        {
            this.bodyParts[0].rotation = Quaternion.RotateTowards(this.bodyParts[0].rotation, this.pointToLookAtGradually.rotation, touchRotationSpeed * Time.deltaTime);
        }



        /// <summary>
        /// Clears the head rigidbody's linear and angular velocity every physics step, so
        /// collisions cannot leave it drifting; its movement comes only from Move.
        /// </summary>
        void FixedUpdate()
        {
            if (!this.zeroVelocityEveryFrame)
                return;

            if (this.snakeRefsCore.snakeHeadModule == null)
                return;

            if(this.snakeRefsCore.snakeHeadModule.rigidbodyMine.velocity != Vector3.zero)
            {
                this.snakeRefsCore.snakeHeadModule.rigidbodyMine.velocity = Vector3.zero;
                this.snakeRefsCore.snakeHeadModule.rigidbodyMine.angularVelocity = Vector3.zero;
            }
        }





        public void SetTouchRotationSpeed(float newTouchRotationSpeed)
        {
            this.touchRotationSpeed = newTouchRotationSpeed;
        }

        public float GetTouchRotationSpeed()
        {
            return this.touchRotationSpeed;
        }

        /// <summary>
        /// Passes the current touchRotationSpeed through, so it stays unchanged.
        /// </summary>
        public void Move(Vector3 pointToLookAt, bool handleArrowsInput = false, bool doubleSpeed = false, bool updateHeadPosition = true)
        {
            Move(pointToLookAt, touchRotationSpeed, handleArrowsInput, doubleSpeed, updateHeadPosition);
        }

        /// <summary>
        /// Turns the head, steps it forward, moves the arrow indicator, then updates the body by
        /// the selected movement type.
        /// </summary>
        public void Move(Vector3 pointToLookAt, float newTouchRotationSpeed, bool handleArrowsInput = false, bool doubleSpeed = false, bool updateHeadPosition = true)
        {
            float speed = this.Speed;
            // Boost comes from the doubleSpeed flag for touch, AI or forward moves, and from
            // holding W when arrows are handled.
            if (!handleArrowsInput)
            {
                if (doubleSpeed)
                {
                    speed = this.doubleSpeedValue;
                }
            }
            else 
            {
                if (Input.GetKey(KeyCode.W))
                {
                    speed = this.doubleSpeedValue;
                }
            }

            if (!handleArrowsInput)
            {
                if (this.snakeRefsCore.playerType == PlayerType.LocalPlayer)
                {
                    // A target equal to this component's own position is ignored for aiming.
                    if (pointToLookAt != this.transform.position)
                    {
                        var noYForArrow = bodyParts[0].position;
                        // Flattened to head height so the arrow indicator only yaws.
                        pointToLookAt.y = noYForArrow.y;
                        
                        this.snakeRefsCore.snakeArrowController.ArrowLookAt(pointToLookAt);
                    }
                }

                if (pointToLookAt != this.transform.position)
                {
                    // Both the helper and the target are put at y 0, so the helper's rotation is a
                    // pure yaw for Update to approach.
                    if (this.gradualRotation)
                    {
                        Vector3 pointToLookAtGraduallyPos = bodyParts[0].position;
                        pointToLookAtGraduallyPos.y = 0;
                        this.pointToLookAtGradually.position = pointToLookAtGraduallyPos;

                        pointToLookAt.y = 0;
                        this.pointToLookAtGradually.LookAt(pointToLookAt);
                    }
                    else
                    {
                        var noYForHeadOnly = bodyParts[0].position;
                        // Target at head height so LookAt gives no pitch.
                        pointToLookAt.y = noYForHeadOnly.y;
                        bodyParts[0].LookAt(pointToLookAt);
                    }
                }
            }

            if (handleArrowsInput)
            {
                if (Input.GetAxis("Horizontal") != 0)
                {
                    // Yaw by rotationSpeed degrees per second scaled by the axis value (−1 to 1).
                    bodyParts[0].Rotate(Vector3.up * rotationSpeed * Time.deltaTime * Input.GetAxis("Horizontal"));
                }
            }

            // Keeps the head trigger aligned with the head's facing.
            this.snakeRefsCore.openHeadTriggerTransform.rotation = bodyParts[0].rotation;


            // Stays zero when updateHeadPosition is false, so the onlyHeadMoves body update sees
            // no distance travelled.
            Vector3 translationHeadMoved = Vector3.zero;
            if (updateHeadPosition)
            {
                // Step is forward × speed × smoothDeltaTime with y removed: speed 10 at 1/60 s
                // gives about 0.167 units, starting from the rigidbody position.
                translationHeadMoved = bodyParts[0].forward * speed * Time.smoothDeltaTime;
                translationHeadMoved.y = 0;

                MoveHeadOnlyTo(translationHeadMoved + headRigidBody.position);
            }


            if (this.snakeRefsCore.playerType == PlayerType.LocalPlayer)
            {
                this.snakeRefsCore.snakeArrowController.transform.position = translationHeadMoved + headRigidBody.position;
                this.snakeRefsCore.snakeArrowController.UpdateArrowZ();
            }


            // Stored after this call's turning, so the new speed takes effect from the next
            // rotation step.
            touchRotationSpeed = newTouchRotationSpeed;



            switch (this.snakeMovementType)
            {
                case SnakeMovementEnum.lerpBodyParts:
                    UpdateBodyPartsTransform();
                    break;


                case SnakeMovementEnum.onlyHeadMoves:

                    this.snakeRefsCore.snakeModule_MoveHeadOnly.UpdateBodyPartsTransform(translationHeadMoved);

                    break;
            }
        }


        /// <summary>
        /// Each part, from index 1 outward, eases toward the part ahead of it (position at y 0,
        /// plus rotation). Because the loop goes outward, each part chases a predecessor already
        /// moved this frame. The three methods set the transform, set the rigidbody pose directly,
        /// or queue MovePosition/MoveRotation for the physics step.
        /// </summary>
        public void UpdateBodyPartsTransform()
        {
            float currentSpeed = this.Speed;
            // Example: smoothDeltaTime 1/60, minDistanceToHead 0.25, speed 10 gives about 0.67,
            // which is clamped to 0.5.
            float lerpValue = Time.smoothDeltaTime / this.minDistanceToHead * currentSpeed;

            if (lerpValue > 0.5f)
            {
                lerpValue = 0.5f;
            }

            int bodyPartsCount = bodyParts.Count;

            switch (this.lerpBodyPartsMethod)
            {
                case LerpBodyPartsMethod.transform:
                    for (int i = 1; i < bodyPartsCount; i++)
                    {
                        curBodyPart = bodyParts[i];
                        prevBodyPart = bodyParts[i - 1];

                        Vector3 position = prevBodyPart.position;
                        position.y = 0;
                        curBodyPart.position = Vector3.Slerp(curBodyPart.position, position, lerpValue);
                        curBodyPart.rotation = Quaternion.Slerp(curBodyPart.rotation, prevBodyPart.rotation, lerpValue);
                    }
                    break;


                case LerpBodyPartsMethod.rigidbodyPosition:
                    for (int i = 1; i < bodyPartsCount; i++)
                    {
                        // Rigidbody methods read snakeBodyParts, so each entry needs rigidbodyMine
                        // and must match bodyParts index for index.
                        SnakeBodyPart curBodyPart_ = snakeBodyParts[i];
                        SnakeBodyPart prevBodyPart_ = snakeBodyParts[i - 1];

                        Vector3 position = prevBodyPart_.rigidbodyMine.position;
                        position.y = 0;
                        curBodyPart_.rigidbodyMine.position = Vector3.Slerp(curBodyPart_.rigidbodyMine.position, position, lerpValue);
                        curBodyPart_.rigidbodyMine.rotation = Quaternion.Slerp(curBodyPart_.rigidbodyMine.rotation, prevBodyPart_.rigidbodyMine.rotation, lerpValue);
                    }
                    break;

                case LerpBodyPartsMethod.rigidbodyMovePosition:
                    for (int i = 1; i < bodyPartsCount; i++)
                    {
                        SnakeBodyPart curBodyPart_ = snakeBodyParts[i];
                        SnakeBodyPart prevBodyPart_ = snakeBodyParts[i - 1];

                        Vector3 position = prevBodyPart_.rigidbodyMine.position;
                        position.y = 0;
                        curBodyPart_.rigidbodyMine.MovePosition(Vector3.Slerp(curBodyPart_.rigidbodyMine.position, position, lerpValue));
                        curBodyPart_.rigidbodyMine.MoveRotation(Quaternion.Slerp(curBodyPart_.rigidbodyMine.rotation, prevBodyPart_.rigidbodyMine.rotation, lerpValue));
                    }
                    break;
                default:
                    break;
            }


            
        }


        /// <summary>
        /// With moveByRigidbody the head goes through MovePosition (applied in the physics step);
        /// otherwise it is translated in world space with y removed, so its height never changes.
        /// </summary>
        void MoveHeadOnlyTo(Vector3 targetPos)
        {
            if (moveByRigidbody)
            {
                this.headRigidBody.MovePosition(targetPos);
            }
            else
            {
                var headPos = this.bodyParts[0].position;
                var bodyPartMoveValue = targetPos - headPos;
                bodyPartMoveValue.y = 0;
                bodyParts[0].Translate(bodyPartMoveValue, Space.World);
            }
        }

        [EditorButton]
        void TestMoveSnakeTo0()
        {
            this.MoveSnakeToImmediate(Vector3.zero);
        }
    }

}
