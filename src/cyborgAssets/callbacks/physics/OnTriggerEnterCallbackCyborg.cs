using System;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.callbacks.physics
{
    /// <summary>
    /// Raises eventMine with the other collider on each OnTriggerEnter of this object; held by
    /// SnakeHeadModule.
    /// </summary>
    public class OnTriggerEnterCallbackCyborg : MonoBehaviour
    {
        public ColliderEvent eventMine;

        private void OnTriggerEnter(Collider other)
        {
            eventMine.Invoke(other);
        }
    }

    /// <summary>
    /// Concrete subclass so Unity can serialize the generic event in the inspector.
    /// </summary>
    [Serializable]
    public class ColliderEvent : UnityEvent<Collider>
    {
    }
}
