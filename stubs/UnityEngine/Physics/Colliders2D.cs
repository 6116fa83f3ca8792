// Stand-in for the Unity engine (UnityEngine.Collider2D, CircleCollider2D, Rigidbody2D): shapes in
// the x-y plane placed by their transforms, for OnTriggerEnter2D.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        protected Collider2D() { PhysicsWorld.Register(this); }

        internal abstract Shape WorldShape();
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Shape WorldShape()
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            return Shape.Sphere(new Vector3(p.x, p.y, 0f), radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)));
        }
    }

    public class Rigidbody2D : Component
    {
    }
}
