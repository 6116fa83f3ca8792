using UnityEngine;

namespace Assets.com.cyborgAssets.callbacks.physics
{
    /// <summary>
    /// Marks the object whose triggers a head module listens to; held by SnakeHeadModule.
    /// </summary>
    public class OnTriggerEnterCallbackCyborg : MonoBehaviour
    {
    }
}
