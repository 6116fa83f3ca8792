using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
    #region SnakeBodyPart

    /// <summary>
    /// Sits on every body segment and on the head; tells collisions which snake a part belongs to
    /// and where it is in that snake's lists.
    /// </summary>
    public class SnakeBodyPart : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// Set by RemoteSettings_AddRigidbody before the snakes grow; a part without a rigidbody
        /// gets a kinematic one while this is true.
        /// </summary>
        public static bool addRigidbodyStatic = true;

        public SnakeRefsCore snakeRefsCore;
        public int indexInArray;
        public MeshRenderer bodyMeshRenderer;

        [Header("Auto set at Awake")]
        public Collider colliderMine;
        public Rigidbody rigidbodyMine;

        #endregion

        #region Unity Callbacks

        void Awake()
        {
            colliderMine = GetComponent<Collider>();
            rigidbodyMine = GetComponent<Rigidbody>();

            if (rigidbodyMine == null && addRigidbodyStatic)
            {
                // Kinematic, so the part moves only where SnakeModule puts it.
                rigidbodyMine = gameObject.AddComponent<Rigidbody>();
                rigidbodyMine.isKinematic = true;
                rigidbodyMine.useGravity = false;
            }
        }

        #endregion
    }

    #endregion
}
