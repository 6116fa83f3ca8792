using UnityEngine;

namespace Assets.com.cyborgAssets.gui.oneMethod.test
{
    /// <summary>
    /// World points at set places of a camera's view.
    /// </summary>
    public static class CameraExtensionGetPivots
    {
        /// <summary>
        /// The world point at the middle of the view, distance units in front of the camera.
        /// </summary>
        public static Vector3 GetCenter(Camera cam, float distance)
        {
            return cam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, distance));
        }
    }
}
