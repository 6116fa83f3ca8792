using UnityEngine;

namespace Assets.com.cyborgAssets.callbacks.physics
{
    /// <summary>
    /// Marks the object whose collisions a head module listens to; held by SnakeHeadModule.
    /// </summary>
    public class OnCollisionEnterCallbackCyborg : MonoBehaviour
    {
    }
}
