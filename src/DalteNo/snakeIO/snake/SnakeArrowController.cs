using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
    #region SnakeArrowController

    /// <summary>
    /// The local player's steering arrow. SnakeModule moves this object onto the head every frame;
    /// it turns toward the steering point and keeps its body ahead of the head.
    /// </summary>
    public class SnakeArrowController : MonoBehaviour
    {
        #region Fields

        public SnakeRefsCore snakeRefsCore;
        public Transform arrowBody;
        [Tooltip("Distance of the arrow body ahead of the head at scale 1")]
        public float arrowDistance = 2f;

        #endregion

        #region Methods

        /// <summary>
        /// The caller flattens the point to the head's height, so the arrow only turns around the
        /// vertical axis.
        /// </summary>
        public void ArrowLookAt(Vector3 point)
        {
            transform.LookAt(point);
        }

        /// <summary>
        /// A bigger head pushes the arrow further out, so it stays clear of the head.
        /// </summary>
        public void UpdateArrowZ()
        {
            float headScale = snakeRefsCore.snakeModule.GetHead().localScale.z;
            arrowBody.localPosition = new Vector3(0, 0, arrowDistance * headScale);
        }

        #endregion
    }

    #endregion
}
