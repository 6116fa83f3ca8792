// Stand-in for the Unity engine (UnityEngine.Collider2D, CircleCollider2D, BoxCollider2D, Rigidbody2D): shapes in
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

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Shape WorldShape()
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            return Shape.Box(new Vector3(p.x, p.y, 0f), new Vector3(Mathf.Abs(s.x) * size.x * 0.5f, Mathf.Abs(s.y) * size.y * 0.5f, 1f));
        }
    }

    public class Rigidbody2D : Component
    {
    }
}
