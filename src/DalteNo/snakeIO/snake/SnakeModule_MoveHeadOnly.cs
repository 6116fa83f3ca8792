/*
 * Follows the body in onlyHeadMoves mode without moving every part each frame: the neck copies the
 * head's rotation and only the tail part eases toward its neighbour. Distance travelled by the
 * head adds up, and once it reaches spawnDistance the tail part is placed just ahead of the neck
 * and moved to index 1 of both lists. The snake effectively grows at the front while the tail is
 * recycled. Needs the head plus at least one part in both lists.
 */
using System;
using Assets.com.DalteNo.snakeIO.snakeSkins;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
    public class SnakeModule_MoveHeadOnly : MonoBehaviour
    {

        public SnakeRefsCore snakeRefsCore;

        [Header("Public for debug")]
        [SerializeField] float headMovedDistanceTotal;
        [NonSerialized]
        public float spawnDistanceAwake;


        /// <summary>
        /// The tail follows faster than the snake moves, so it keeps up with the head.
        /// </summary>
        public float lastBodyPartSpeedScaler = 1.5f;


        [Header("Updated by SizeModule")]
        public float spawnDistance = 1;
        public float spawnDistanceIncrement = .1f;


        void Awake()
        {
            spawnDistanceAwake = spawnDistance;
        }



        public void UpdateBodyPartsTransform(Vector3 translationHeadMoved)
        {
            float currentSpawnDistance = this.spawnDistance;

            
            float magnitude = translationHeadMoved.magnitude;

            this.headMovedDistanceTotal += magnitude;



            var head = this.snakeRefsCore.snakeModule.GetHead();
            var firstBodyPart = this.snakeRefsCore.snakeModule.snakeBodyParts[1];
            // The neck (index 1) copies the head's rotation every frame.
            firstBodyPart.transform.rotation = head.rotation;

            var lastBodyPart = this.snakeRefsCore.snakeModule.snakeBodyParts[this.snakeRefsCore.snakeModule.snakeBodyParts.Count - 1];


            float currentSpeed = snakeRefsCore.snakeModule.Speed * lastBodyPartSpeedScaler;
            // Example: speed 10 × 1.5 = 15, 1/60 / 0.25 × 15 = 1.0, which is clamped to 0.5.
            float lerpValue = Time.smoothDeltaTime / snakeRefsCore.snakeModule.minDistanceToHead * currentSpeed;

            if (lerpValue > 0.5f)
            {
                lerpValue = 0.5f;
            }



            var lastBodyPartTransform = lastBodyPart.transform;
            var lastBodyPartTransform_1 = this.snakeRefsCore.snakeModule.snakeBodyParts[this.snakeRefsCore.snakeModule.snakeBodyParts.Count - 2].transform;


            Vector3 prevPartPosition = lastBodyPartTransform_1.position;
            prevPartPosition.y = 0;
            Vector3 newPos = Vector3.Lerp(lastBodyPartTransform.position, prevPartPosition, lerpValue);
            Quaternion newRot = Quaternion.Slerp(lastBodyPartTransform.rotation, lastBodyPartTransform_1.rotation, lerpValue);

            lastBodyPartTransform.SetPositionAndRotation(newPos, newRot);






            // Example: spawnDistance 1 and a 0.167 step give a recycle about every sixth frame. At
            // most one recycle happens per call, however far the total has got.
            if (this.headMovedDistanceTotal >= currentSpawnDistance)
            {

                Vector3 firstBodyPartPos = firstBodyPart.transform.position;
                Vector3 headPos = head.position;
                Vector3 headToNeck = headPos - firstBodyPartPos;
                // Placed spawnDistance from the neck toward the head; if they coincide, normalized
                // is zero and the part lands on the neck.
                Vector3 newPosition = firstBodyPartPos + (headToNeck.normalized * currentSpawnDistance);
                lastBodyPart.transform.position = newPosition;

                if (this.snakeRefsCore.IsLocalPlayer())
                {
                    this.snakeRefsCore.snakeEatingVFX.FinishBodyPartTweens(lastBodyPart);
                }


                // Removing from the end and inserting at 1 in both lists keeps them parallel.
                this.snakeRefsCore.snakeModule.bodyParts.RemoveAt(this.snakeRefsCore.snakeModule.bodyParts.Count - 1);
                this.snakeRefsCore.snakeModule.snakeBodyParts.RemoveAt(this.snakeRefsCore.snakeModule.snakeBodyParts.Count - 1);

                this.snakeRefsCore.snakeModule.bodyParts.Insert(1, lastBodyPart.transform);
                this.snakeRefsCore.snakeModule.snakeBodyParts.Insert(1, lastBodyPart);

                this.headMovedDistanceTotal -= this.spawnDistance;
            }


        }





        /// <summary>
        /// Sets both spawnDistance and its Awake copy, so the skin's value becomes the new
        /// baseline.
        /// </summary>
        public void ApplySkinParams(SnakeSkinSO skin)
        {
            this.spawnDistance = skin.spawnDistance;
            this.spawnDistanceAwake = skin.spawnDistance;
            this.spawnDistanceIncrement = skin.spawnDistanceIncrement;
        }
    }

}
