/*
 * Provides the sensing and steering helpers that an AI snake's states call, and advances the state
 * machine that runs those states. On Start it enters the energy-collection state, and for AI
 * players it assigns a random unique name. The avoidance methods check for other snakes with
 * capsule checks and for walls with raycasts. They steer through the snake module and report
 * whether they acted. The point helpers return steering targets relative to the head. A net
 * left-turn counter is shared across avoidance calls; when it gets high enough, it can randomise
 * which side the snake turns to for a set number of calls.
 */
using Assets.com.cyborgAssets.finiteStateMachine.simpleFSM;
using UnityEngine;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.snake;

namespace Assets.com.DalteNo.snakeIO.snakeAI
{
    public class SnakeAIModule : MonoBehaviour
    {
        public SnakeRefsCore snakeRefsCore;
        public SnakeAIRefs snakeAIRefs;
        public SimpleStateMachineCyborg simpleStateMachineCyborg;

        [Header("states")]
        public MoveForwardState moveForwardState;
        public WanderState wanderState;
        public CollectEnergyState collectEnergyState;
        public AIStatesEnum aiState;
        public enum AIStatesEnum
        {
            None,
            MoveForward,
            Wander,
            CollectEnergy,
            AttackEnemy,
            EscapeFromEnemy,
        }

        public LayerMask wallLayerMask;
        public LayerMask energyLayerMask;
        public LayerMask otherSnakesLayerMask;

        /// <summary>
        /// This is the global switch. The random turn order runs only when both this flag and the
        /// local flag are true, so leaving this false keeps the fixed turn sides whatever the
        /// counter reaches.
        /// </summary>
        public bool randomCastOrderEnabled = false;
        [Header("Random cast - public for debug")]
        [SerializeField] bool randomCastOrderEnabled_Local = false;
        /// <summary>
        /// Net turn counter. Each left turn raises it, and each right turn or clear forward check
        /// lowers it. It is clamped back to zero at the start of each RotateAwayFromOtherSnakes
        /// call.
        /// </summary>
        [SerializeField] int rotatedLeftCount = 0;
        /// <summary>
        /// Counts the calls made while random mode is active. Reaching
        /// targetFramesInRandomCastOrder ends the mode.
        /// </summary>
        [SerializeField] int framesInRandomCastOrder = 0;

        /// <summary>
        /// raycastResults is the buffer for GetNearEnergy's overlap query. Its length caps how many
        /// colliders are stored, and only element 0 is ever read.
        /// </summary>
        [Header("pub to initialize")]
        [NotReorderable]
        [Tooltip("Array length is designed to be 1, create one empty item in the array")]
        public Collider[] raycastResults;

        /// <summary>
        /// Single-slot buffer, so each wall ray stores at most one hit.
        /// </summary>
        RaycastHit[] wallRaycastHitsResults;

        [Header("Params")]
        public float defaultNearEnergyRadius = 8;

        /// <summary>
        /// castDistance is both the length of the capsules used to detect other snakes and, plus 3,
        /// the head distance that triggers escape speed.
        /// </summary>
        [Header("Cast params")]
        public float castDistance = 15;
        public float sphereRadius = 2;

        [Header("Random Cast order")]
        [TextArea]
        public string note = "players keeps turning right until threshold is reached, then random cast order is enabled for 240 frames";
        /// <summary>
        /// The rotatedLeftCount value that arms random turn order, for example 90 net left turns.
        /// </summary>
        public int rotatedLeftThreshold = 90;
        public int targetFramesInRandomCastOrder = 240;
        [TextArea]
        [SerializeField] string note1 = "Rotated left count increases or decreases whenever player moves forward, right or left";

        private void Awake()
        {
            // Allocated once here so RotateAwayFromWalls can use RaycastNonAlloc without
            // allocating on every call.
            wallRaycastHitsResults = new RaycastHit[1];
        }

        void Start()
        {
            // Every snake with this module starts in the energy-collection state, whatever its
            // player type.
            simpleStateMachineCyborg.ChangeState(collectEnergyState);
            // Only AI players get a generated name; other player types keep whatever ioPlayerData
            // already holds.
            if (snakeRefsCore.playerType == PlayerType.AI)
            {
                string nextName = ManagersRefs.instance.nameFromListGeneratorCyborg.GetRandomUniqueString();
                snakeRefsCore.ioPlayerData.playerName = nextName;
            }
        }

        public void TryChangeName()
        {
            // Unlike Start, this guards against a missing manager instance, and it renames the
            // snake regardless of player type.
            if (ManagersRefs.instance == null)
                return;
            string nextName = ManagersRefs.instance.nameFromListGeneratorCyborg.GetRandomUniqueString();
            snakeRefsCore.ioPlayerData.playerName = nextName;
        }

        public void UpdateMine()
        {
            SimpleStateMachineCyborg sfmc = simpleStateMachineCyborg;
            // Runs one step of the active state. Nothing in the AI advances unless a caller
            // invokes this method.
            sfmc.UpdateActiveState();
        }

        public void MoveForward()
        {
            snakeRefsCore.snakeModule.MoveForward();
        }

        /// <summary>
        /// Steers away from other snakes and returns true if it issued a Move. A forward capsule
        /// from checkCapsuleOrigin decides whether anything is near; if the capsule is clear, the
        /// method returns false. Otherwise a second capsule from checkCapsuleOriginRight picks the
        /// side: if it is clear the snake turns right, and if it is blocked the snake turns left.
        /// In random mode, about three calls in four swap those sides.
        /// </summary>
        [EditorButton]
        public bool RotateAwayFromOtherSnakes()
        {
            SnakeHeadModule head = snakeRefsCore.snakeHeadModule;
            if (head == null)
                return false;
            // Resets the rotation speed to the normal AI value on every call, so any escape speed
            // set below is undone by the next call.
            float moveSpeed = snakeRefsCore.snakeModule.AI_DEFAULT_TOUCH_ROTATION_SPEED;
            snakeRefsCore.snakeModule.SetTouchRotationSpeed(moveSpeed);

            // Origin 0 is used for the distance check below, and origins 1 and 2 are chosen
            // between in random mode, so the array needs at least three entries.
            Transform[] raycastOriginsArray = head.aiWallRaycastOriginArray;
            Transform rayPoint = raycastOriginsArray[0];

            bool isThereCollision = false;

            Vector3 from = rayPoint.position;
            Vector3 direction = rayPoint.forward;
            Vector3 point0;
            Vector3 point1;
            point0 = head.checkCapsuleOrigin.position;
            point1 = point0 + head.checkCapsuleOrigin.forward * castDistance;
            isThereCollision = Physics.CheckCapsule(point0, point1, sphereRadius, otherSnakesLayerMask);

            if (rotatedLeftCount < 0)
                rotatedLeftCount = 0;

            // Nothing is ahead, so the count drifts down and the caller is told no avoidance
            // happened.
            if (!isThereCollision)
            {
                rotatedLeftCount--;
                return false;
            }

            // Measures from origin 0 to the local player's head, comparing squared values to avoid
            // a square root. Within castDistance + 3 (18 units by default, 324 squared), the
            // faster escape rotation speed is used.
            Vector3 enemySnakeHeadDistanceFromCast = rayPoint.position - ManagersRefs.instance.localPlayer.snakeHeadModule.transform.position;
            float sm = enemySnakeHeadDistanceFromCast.sqrMagnitude;
            if (sm <= (castDistance + 3) * (castDistance + 3))
            {
                moveSpeed = snakeRefsCore.snakeModule.AI_ESCAPE_ROTATION_SPEED;
                snakeRefsCore.snakeModule.SetTouchRotationSpeed(moveSpeed);
            }
           

            // The threshold has been reached: arm random mode and restart the count. This takes
            // effect only if randomCastOrderEnabled is also true.
            if (rotatedLeftCount >= rotatedLeftThreshold)
            {
                randomCastOrderEnabled_Local = true;
                rotatedLeftCount = 0;
            }

            Transform rayPoint_Forward;
            bool forwardWithCast = true;

            if (randomCastOrderEnabled && randomCastOrderEnabled_Local)
            {
                framesInRandomCastOrder++;

                // True only when Random.value exceeds 0.75. So roughly one call in four keeps the
                // normal sides and three in four swap them.
                bool random_Bool = Random.value > 0.75f;
                if (random_Bool)
                {
                    rayPoint_Forward = raycastOriginsArray[1];
                    forwardWithCast = true;
                }
                else
                {
                    rayPoint_Forward = raycastOriginsArray[2];
                    forwardWithCast = false;
                }

                // After targetFramesInRandomCastOrder calls (240 by default), random mode ends and
                // both counters reset.
                if (framesInRandomCastOrder >= targetFramesInRandomCastOrder)
                {
                    randomCastOrderEnabled_Local = false;
                    rotatedLeftCount = 0;
                    framesInRandomCastOrder = 0;
                }
            }
            else
            {
                rayPoint_Forward = raycastOriginsArray[1];
                forwardWithCast = true;
            }

            from = rayPoint_Forward.position;
            direction = rayPoint_Forward.forward;
            point0 = head.checkCapsuleOriginRight.position;
            point1 = point0 + head.checkCapsuleOriginRight.forward * castDistance;
            // The side check always runs from checkCapsuleOriginRight. What differs between modes
            // is only forwardWithCast, which decides which way each outcome turns.
            isThereCollision = Physics.CheckCapsule(point0, point1, sphereRadius, otherSnakesLayerMask);

            Vector3 destinationPointToRotateTowardsForward;
            // The side is clear: normal mode turns right and lowers the count, while swapped mode
            // turns left and raises it.
            if (!isThereCollision)
            {
                if (forwardWithCast)
                {
                    rotatedLeftCount--;
                    destinationPointToRotateTowardsForward = GetPointMoveRight();
                }
                else
                {
                    rotatedLeftCount++;
                    destinationPointToRotateTowardsForward = GetPointMoveLeft();
                }

                snakeRefsCore.snakeModule.Move(destinationPointToRotateTowardsForward);

                return true;
            }

            // The side is blocked: the opposite turn is taken. A left turn still raises the count
            // and a right turn still lowers it.
            Vector3 destinationPointToRotateTowardsBack;
            if (forwardWithCast)
            {
                rotatedLeftCount++;
                destinationPointToRotateTowardsBack = GetPointMoveLeft();
            }
            else
            {
                rotatedLeftCount--;
                destinationPointToRotateTowardsBack = GetPointMoveRight();
            }
            snakeRefsCore.snakeModule.Move(destinationPointToRotateTowardsBack);

            return true;
        }

        /// <summary>
        /// Casts a 10-unit ray from each wall origin in order and reacts to the first ray that
        /// hits. The hit's surface normal, scaled by 50 and with y set to zero, is passed to Move.
        /// Returns true if any ray hit. If the head is missing, it logs an error and returns false.
        /// </summary>
        [EditorButton]
        public bool RotateAwayFromWalls()
        {
            SnakeHeadModule snakeHeadModule = snakeRefsCore.snakeHeadModule;
            if (snakeHeadModule == null)
            {
                Debug.LogError("no head, will return from return (AI)");
                return false;
            }

            RaycastHit raycastHit;


            Transform[] raycastOriginsArray = snakeHeadModule.aiWallRaycastOriginArray;


            bool isThereCollision = false;

            int raycastHitCount = 0;
            for (int i = 0; i < raycastOriginsArray.Length; i++)
            {
                Vector3 from = raycastOriginsArray[i].position;
                Vector3 direction = raycastOriginsArray[i].forward;
                // Only element 0 of the one-slot buffer is read, so at most one hit per ray
                // matters.
                raycastHitCount = Physics.RaycastNonAlloc(from, direction, wallRaycastHitsResults, 10, wallLayerMask);
                if (raycastHitCount > 0)
                    isThereCollision = true;
                if (isThereCollision)
                {
                    raycastHit = wallRaycastHitsResults[0];
                    var dir = raycastHit.normal * 50;
                    dir.y = 0;
                    snakeRefsCore.snakeModule.Move(dir);
                    // Once one origin has hit, the remaining origins are not cast.
                    break;
                }
            }
            return isThereCollision;
        }

        /// <summary>
        /// Transform.forward and right are unit vectors, so this point lies 45 degrees to the left
        /// of the head's facing, about 1.41 units from the head.
        /// </summary>
        public Vector3 GetPointMoveLeft()
        {
            Transform head = snakeRefsCore.snakeModule.GetHead();
            Vector3 point = head.position + head.forward;
            point += head.right * -1;
            return point;
        }

        /// <summary>
        /// Mirror of GetPointMoveLeft: 45 degrees to the right, about 1.41 units from the head.
        /// </summary>
        public Vector3 GetPointMoveRight()
        {
            Transform head = snakeRefsCore.snakeModule.GetHead();
            Vector3 point = head.position + head.forward;
            point += head.right;
            return point;
        }

        /// <summary>
        /// A point 100 units straight ahead of the head.
        /// </summary>
        public Vector3 GetPointMoveForward()
        {
            Transform head = snakeRefsCore.snakeModule.GetHead();
            Vector3 point = head.position + head.forward * 100;
            return point;
        }

        /// <summary>
        /// Overload that uses defaultNearEnergyRadius, which is 8 by default.
        /// </summary>
        public Collider GetNearEnergy()
        {
            return GetNearEnergy(defaultNearEnergyRadius);
        }

        /// <summary>
        /// Returns the first collider on the energy layer within distance of the head, or null if
        /// there is none. raycastResults must be assigned with at least one slot. The collider
        /// returned is whichever the query stored first; it is not chosen by distance.
        /// </summary>
        [EditorButton]
        public Collider GetNearEnergy(float distance)
        {
            Transform head = snakeRefsCore.snakeModule.GetHead();
            Vector3 from = head.position;
            int hitsCount = Physics.OverlapSphereNonAlloc(from, distance, raycastResults, energyLayerMask);
            if (hitsCount > 0)
            {
                return raycastResults[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Puts the random turn-order flag and both counters back to their starting values.
        /// </summary>
        public void ResetAIVars()
        {
            randomCastOrderEnabled_Local = false;
            rotatedLeftCount = 0;
            framesInRandomCastOrder = 0;
        }

        /// <summary>
        /// Compares the squared distance with 0.3, so the head counts as arrived when it is within
        /// about 0.548 units (the square root of 0.3).
        /// </summary>
        public bool didReachDestination(Vector3 destination)
        {
            Transform head = snakeRefsCore.snakeModule.GetHead();
            Vector3 distanceFromHeadTo = destination - head.position;
            var sqrDistance = distanceFromHeadTo.sqrMagnitude;
            if (sqrDistance < 0.3f)
            {
                return true;
            }
            return false;
        }
    }
}
