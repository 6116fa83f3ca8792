/*
 * Gathers the references one snake head needs: physics callbacks, colliders, effect and skin
 * transforms, crown and AI probe origins. Initialize hands the snake's core to the head, its front
 * and back colliders and its body part. This is how SnakeHeadCollision later tells this snake's
 * own parts from another's, so Initialize has to run before any contact is handled.
 */
using Assets.com.cyborgAssets.callbacks.physics;
using Assets.com.cyborgAssets.ioGames.crown;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
    #region SnakeHeadModule

    public class SnakeHeadModule : MonoBehaviour
    {
        #region Fields

        public SnakeRefsCore snakeRefsCore;


        public OnCollisionEnterCallbackCyborg onCollisionCallback;
        public OnTriggerEnterCallbackCyborg onTriggerEnterCallbackCyborg;
        public Transform dustParticlesPoint;
        public Transform snakeHead3DModelTransform;
        public SnakeHeadFrontCollider snakeHeadFrontCollider;
        public SnakeHeadBackCollider snakeHeadBackCollider;
        public Transform energyTweenToPoint;
        public Rigidbody rigidbodyMine;
        public Transform arrowPoint;
        public Transform skinParent;
        public Transform skinTransform;
        public SnakeBodyPart snakeBodyPart;
        public CrownModuleCyborg crownModuleCyborg;
        public Transform startScaleTransform;
        public SnakeHeadCollision snakeHeadCollision;

        [Header("AI")]
        public Transform aiWallRaycastOrigin;
        public Transform checkCapsuleOrigin;
        public Transform checkCapsuleOriginRight;
        public Transform checkCapsuleOriginLeft;
        /// <summary>
        /// Index 0 is center, 1 right, 2 left, as the tooltip requires.
        /// </summary>
        [Tooltip("Must be [0] Center, [1] Right, [2] Left")]
        public Transform[] aiWallRaycastOriginArray;
          
        #endregion





        #region Initialize

        public void Initialize(SnakeRefsCore _snakeRefsCore)
        {
            this.snakeRefsCore = _snakeRefsCore;
            this.snakeHeadFrontCollider.snakeRefsCore = _snakeRefsCore;
            this.snakeHeadBackCollider.snakeRefsCore = _snakeRefsCore;
            // Reads the field set above, so it gets the same core as the two colliders.
            this.snakeBodyPart.snakeRefsCore = snakeRefsCore;
        }

        #endregion

    }

    #endregion
}
