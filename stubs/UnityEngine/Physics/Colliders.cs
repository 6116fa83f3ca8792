// Stand-in for the Unity engine (UnityEngine.Collider, SphereCollider, BoxCollider, Rigidbody): shapes placed by
// their transforms (spheres and world-axis boxes); a rigidbody only moves its transform, nothing is simulated but
// the push out of walls (PhysicsWorld).
using UnityEngine.StandIn;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        protected Collider() { PhysicsWorld.Register(this); }

        public Rigidbody attachedRigidbody { get { return gameObjectMine.GetComponentInParent<Rigidbody>(); } }

        internal abstract Shape WorldShape();
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            return Shape.Sphere(transform.TransformPoint(center), radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            // Rotation is ignored and the box stays aligned with the world axes, whereas Unity's
            // box collider turns with its transform.
            return Shape.Box(transform.TransformPoint(center), new Vector3(Mathf.Abs(s.x) * size.x, Mathf.Abs(s.y) * size.y, Mathf.Abs(s.z) * size.z) * 0.5f);
        }
    }

    /// <summary>
    /// Velocity and useGravity never move the body here, unlike Unity, whose simulation applies
    /// them each physics step.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
    }

    public class Collision
    {
        public Collider collider { get; }
        public ContactPoint[] contacts { get; }

        internal Collision(Collider self, Collider other)
        {
            collider = other;
            contacts = new[] { new ContactPoint(self) };
        }
    }

    public struct ContactPoint
    {
        public Collider thisCollider { get; }

        internal ContactPoint(Collider self) { thisCollider = self; }
    }
}
