using System;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.com.cyborgAssets.callbacks.physics
{
    /// <summary>
    /// Raises eventMine with the collision on each OnCollisionEnter of this object; held by
    /// SnakeHeadModule.
    /// </summary>
    public class OnCollisionEnterCallbackCyborg : MonoBehaviour
    {
        public CollisionEvent eventMine;

        private void OnCollisionEnter(Collision col)
        {
            eventMine.Invoke(col);
        }
    }

    /// <summary>
    /// Concrete subclass so Unity can serialize the generic event in the inspector.
    /// </summary>
    [Serializable]
    public class CollisionEvent : UnityEvent<Collision>
    {
    }
}
