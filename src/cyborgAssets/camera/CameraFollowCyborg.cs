using DG.Tweening;
using UnityEngine;

namespace Assets.com.cyborgAssets.camera
{
    /// <summary>
    /// Keeps the camera at target + offset every LateUpdate. The offset moves along the camera's
    /// own axes to zoom, and ResetOffsetAndReposition brings back the offset StartMine began with.
    /// </summary>
    public class CameraFollowCyborg : MonoBehaviour
    {
        public static CameraFollowCyborg instance;

        public Transform target;
        public Vector3 offset;
        [Tooltip("Auto set at Awake: the camera on this object")]
        public Camera cameraMine;

        [Tooltip("Off for a second follower, like the trailer camera, so it doesn't take the instance")]
        public bool isSimpleSingleton = true;

        [Header("Shake on loss")]
        public float shakeLossDuration = 0.3f;
        public Vector3 shakeLossStrength = new Vector3(0.6f, 0.8f, 0);
        public int shakeLossVibrato = 40;

        [Header("Public for debug")]
        public Vector3 startOffset;

        void Awake()
        {
            cameraMine = GetComponent<Camera>();
            if (isSimpleSingleton)
            {
                instance = this;
            }
        }

        /// <summary>
        /// Begins following the current target from the current offset; that offset is the one a
        /// reset restores.
        /// </summary>
        public void StartMine()
        {
            startOffset = offset;
            Reposition();
        }

        void LateUpdate()
        {
            Reposition();
        }

        /// <summary>
        /// The offset moves along the camera's own right, up and forward axes, so a negative z
        /// moves the camera back along its view and shows more of the field.
        /// </summary>
        public void TranslateInLocalSpace(float x, float y, float z)
        {
            offset += transform.TransformDirection(new Vector3(x, y, z));
        }

        public void ResetOffsetAndReposition()
        {
            offset = startOffset;
            Reposition();
        }

        /// <summary>
        /// Callers stop following first (target null, disabled), or the next LateUpdate puts the
        /// camera back over the target.
        /// </summary>
        public void ShakeCameraLoss()
        {
            cameraMine.DOShakePosition(shakeLossDuration, shakeLossStrength, shakeLossVibrato, 5, true);
        }

        private void Reposition()
        {
            if (target == null)
                return;

            transform.position = target.position + offset;
        }
    }
}
