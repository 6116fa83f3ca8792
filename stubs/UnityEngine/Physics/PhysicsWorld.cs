// Stand-in for the Unity engine's physics scene: the colliders' shapes, the overlap and ray tests that the
// queries use, and the contacts found after each frame's updates (OnTriggerEnter, OnCollisionEnter,
// OnTriggerExit, OnTriggerEnter2D), sent to the collider's object and to the object of its rigidbody; solid
// rigidbodies are pushed out of walls.
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    // A sphere (radius) or a world-axis box (half extents).
    internal struct Shape
    {
        public bool box;
        public Vector3 center;
        public float radius;
        public Vector3 half;

        public static Shape Sphere(Vector3 center, float radius) { return new Shape { center = center, radius = radius }; }
        public static Shape Box(Vector3 center, Vector3 half) { return new Shape { box = true, center = center, half = half }; }

        public Vector3 Extent { get { return box ? half : new Vector3(radius, radius, radius); } }
        public Vector3 Min { get { return center - Extent; } }
        public Vector3 Max { get { return center + Extent; } }
    }

    internal static class PhysicsWorld
    {
        sealed class Entry
        {
            public Component collider;
            public Component body;
            public bool trigger;
            public Shape shape;
            public Vector3 min, max;
        }

        sealed class Pair
        {
            public Entry a, b;
            public bool trigger;
        }

        static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Collider2D> colliders2D = new List<Collider2D>();
        static Dictionary<long, Pair> touching = new Dictionary<long, Pair>();
        static Dictionary<long, Pair> touching2D = new Dictionary<long, Pair>();

        static PhysicsWorld()
        {
            // Contacts are found once per frame after the updates, whereas Unity finds them in its
            // fixed-rate physics steps, which can run zero or several times in one frame.
            Engine.AfterUpdates += Step;
            Engine.ResetHooks += () =>
            {
                colliders.Clear();
                colliders2D.Clear();
                touching.Clear();
                touching2D.Clear();
            };
        }

        public static void Register(Collider c) { colliders.Add(c); }
        public static void Register(Collider2D c) { colliders2D.Add(c); }

        static bool Live(Collider c) { return !c.isDestroyed && c.enabled && c.gameObjectMine.activeInHierarchy; }
        static bool Live(Collider2D c) { return !c.isDestroyed && c.enabled && c.gameObjectMine.activeInHierarchy; }
        static bool Live(Component c) { return c is Collider c3 ? Live(c3) : Live((Collider2D)c); }

        public static IEnumerable<Collider> Candidates(int layerMask)
        {
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider c = colliders[i];
                if (!c.isDestroyed && (layerMask & (1 << c.gameObjectMine.layer)) != 0 && Live(c)) yield return c;
            }
        }

        // Tests

        static float SqrDistanceToBox(Vector3 p, Vector3 min, Vector3 max)
        {
            float d = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (p[i] < min[i]) d += (min[i] - p[i]) * (min[i] - p[i]);
                else if (p[i] > max[i]) d += (p[i] - max[i]) * (p[i] - max[i]);
            }
            return d;
        }

        static bool Overlaps(Shape a, Shape b)
        {
            if (!a.box && !b.box) return (a.center - b.center).sqrMagnitude < (a.radius + b.radius) * (a.radius + b.radius);
            if (a.box && b.box)
            {
                Vector3 d = a.center - b.center;
                return Mathf.Abs(d.x) < a.half.x + b.half.x && Mathf.Abs(d.y) < a.half.y + b.half.y && Mathf.Abs(d.z) < a.half.z + b.half.z;
            }
            Shape sphere = a.box ? b : a, box = a.box ? a : b;
            return SqrDistanceToBox(sphere.center, box.Min, box.Max) < sphere.radius * sphere.radius;
        }

        // A sphere of this radius swept from p0 to p1 against the shape.
        public static bool CapsuleOverlaps(Vector3 p0, Vector3 p1, float radius, Shape s)
        {
            Vector3 ab = p1 - p0;
            if (!s.box)
            {
                float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(s.center - p0, ab) / ab.sqrMagnitude) : 0f;
                return (p0 + ab * t - s.center).sqrMagnitude < (radius + s.radius) * (radius + s.radius);
            }
            Vector3 min = s.Min, max = s.Max;
            Vector3 r = Vector3.one * radius;
            if (!RangesMeet(Vector3.Min(p0, p1) - r, Vector3.Max(p0, p1) + r, min, max)) return false;
            // The distance to a box is convex along the segment: narrow the nearest point down by thirds.
            float lo = 0f, hi = 1f;
            for (int i = 0; i < 40; i++)
            {
                float m1 = lo + (hi - lo) / 3f, m2 = hi - (hi - lo) / 3f;
                if (SqrDistanceToBox(p0 + ab * m1, min, max) <= SqrDistanceToBox(p0 + ab * m2, min, max)) hi = m2;
                else lo = m1;
            }
            return SqrDistanceToBox(p0 + ab * ((lo + hi) * 0.5f), min, max) < radius * radius;
        }

        static bool RangesMeet(Vector3 aMin, Vector3 aMax, Vector3 bMin, Vector3 bMax)
        {
            return aMin.x <= bMax.x && aMax.x >= bMin.x && aMin.y <= bMax.y && aMax.y >= bMin.y && aMin.z <= bMax.z && aMax.z >= bMin.z;
        }

        // A ray (normalized direction) from outside the shape; a ray that starts inside hits nothing.
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, Shape s, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            if (!s.box)
            {
                Vector3 m = origin - s.center;
                float b = Vector3.Dot(m, direction), c = m.sqrMagnitude - s.radius * s.radius;
                if (c <= 0f || b > 0f || b * b - c < 0f) return false;
                distance = -b - Mathf.Sqrt(b * b - c);
                normal = (origin + direction * distance - s.center).normalized;
                return distance <= maxDistance;
            }
            Vector3 min = s.Min, max = s.Max;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(direction[i]) < 1e-8f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                if (t1 > t2) { float swap = t1; t1 = t2; t2 = swap; }
                if (t1 > tMin) { tMin = t1; axis = i; }
                tMax = Mathf.Min(tMax, t2);
                if (tMin > tMax) return false;
            }
            if (axis < 0 || tMin < 0f || tMin > maxDistance) return false;
            distance = tMin;
            normal[axis] = direction[axis] > 0f ? -1f : 1f;
            return true;
        }

        // Contacts

        static void Step()
        {
            colliders.RemoveAll(c => c.isDestroyed);
            colliders2D.RemoveAll(c => c.isDestroyed);
            var entries = new List<Entry>();
            foreach (Collider c in colliders)
                if (Live(c)) entries.Add(NewEntry(c, c.attachedRigidbody, c.isTrigger, c.WorldShape()));
            var entered = new List<Pair>();
            var exited = new List<Pair>();
            touching = Contacts(entries, touching, entered, exited);
            PushOut(touching.Values);
            entries.Clear();
            foreach (Collider2D c in colliders2D)
                if (Live(c)) entries.Add(NewEntry(c, c.gameObjectMine.GetComponentInParent<Rigidbody2D>(), c.isTrigger, c.WorldShape()));
            var entered2D = new List<Pair>();
            touching2D = Contacts(entries, touching2D, entered2D, new List<Pair>());

            // Only enter messages and trigger exits are sent, and in 2D only OnTriggerEnter2D;
            // Unity also sends the Stay messages, OnCollisionExit and the other 2D messages.
            foreach (Pair p in entered)
            {
                // A collider that an earlier message of this step disabled gets no more contacts (the game eats a
                // pellet once by disabling its collider, while the head's other colliders touch it too).
                if (!Live(p.a.collider) || !Live(p.b.collider)) continue;
                if (p.trigger)
                {
                    Deliver(p.a, "OnTriggerEnter", p.b.collider);
                    Deliver(p.b, "OnTriggerEnter", p.a.collider);
                }
                else
                {
                    Deliver(p.a, "OnCollisionEnter", new Collision((Collider)p.a.collider, (Collider)p.b.collider));
                    Deliver(p.b, "OnCollisionEnter", new Collision((Collider)p.b.collider, (Collider)p.a.collider));
                }
            }
            foreach (Pair p in exited)
            {
                if (!p.trigger || !Live(p.a.collider) || !Live(p.b.collider)) continue;
                Deliver(p.a, "OnTriggerExit", p.b.collider);
                Deliver(p.b, "OnTriggerExit", p.a.collider);
            }
            foreach (Pair p in entered2D)
            {
                if (!p.trigger) continue;
                Deliver(p.a, "OnTriggerEnter2D", p.b.collider);
                Deliver(p.b, "OnTriggerEnter2D", p.a.collider);
            }
        }

        // The solver: a non-kinematic rigidbody's solid collider that overlaps a solid collider with no rigidbody (a
        // wall) is pushed out along the shortest way, and the push is the velocity it gives the body.
        static void PushOut(IEnumerable<Pair> pairs)
        {
            // Two overlapping rigidbodies are never separated here, and neither rotation nor mass
            // plays a part, unlike Unity's solver.
            foreach (Pair p in pairs)
            {
                Entry wall = ReferenceEquals(p.a.body, null) ? p.a : ReferenceEquals(p.b.body, null) ? p.b : null;
                Rigidbody body = (wall == p.a ? p.b : p.a).body as Rigidbody;
                if (p.trigger || wall == null || body.isKinematic) continue;
                Vector3 push = Separation(((Collider)(wall == p.a ? p.b : p.a).collider).WorldShape(), wall.shape);
                body.transform.position += push;
                body.velocity += push / Time.deltaTime;
            }
        }

        // How far a must move to stop overlapping b: a sphere from the box's nearest point, else out through the
        // nearest face of the two shapes' bounds.
        static Vector3 Separation(Shape a, Shape b)
        {
            if (!a.box && b.box)
            {
                Vector3 d = a.center - Vector3.Max(b.Min, Vector3.Min(a.center, b.Max));
                if (d.sqrMagnitude > 0f) return d.normalized * (a.radius - d.magnitude);
            }
            Vector3 push = Vector3.zero;
            float depth = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                float up = b.Max[i] - a.Min[i], down = a.Max[i] - b.Min[i];
                if (up < depth) { depth = up; push = Vector3.zero; push[i] = up; }
                if (down < depth) { depth = down; push = Vector3.zero; push[i] = -down; }
            }
            return push;
        }

        static Entry NewEntry(Component collider, Component body, bool trigger, Shape shape)
        {
            return new Entry { collider = collider, body = body, trigger = trigger, shape = shape, min = shape.Min, max = shape.Max };
        }

        // Sort and sweep on x; a pair needs a rigidbody on one side, and two colliders of one rigidbody never touch.
        static Dictionary<long, Pair> Contacts(List<Entry> entries, Dictionary<long, Pair> before, List<Pair> entered, List<Pair> exited)
        {
            entries.Sort((p, q) => p.min.x != q.min.x ? p.min.x.CompareTo(q.min.x) : p.collider.instanceId.CompareTo(q.collider.instanceId));
            var now = new Dictionary<long, Pair>();
            for (int i = 0; i < entries.Count; i++)
            {
                Entry a = entries[i];
                for (int j = i + 1; j < entries.Count && entries[j].min.x < a.max.x; j++)
                {
                    Entry b = entries[j];
                    if (b.min.y >= a.max.y || a.min.y >= b.max.y || b.min.z >= a.max.z || a.min.z >= b.max.z) continue;
                    // Layers are not checked, whereas Unity drops pairs whose layers are cleared
                    // in its layer collision matrix. Any rigidbody makes a solid pair here, so
                    // OnCollisionEnter also reaches a kinematic body touching a wall or another
                    // kinematic body, which Unity does not send.
                    if (ReferenceEquals(a.body, null) && ReferenceEquals(b.body, null)) continue;
                    if (ReferenceEquals(a.body, b.body)) continue;
                    if (!Overlaps(a.shape, b.shape)) continue;
                    int idA = a.collider.instanceId, idB = b.collider.instanceId;
                    long key = idA < idB ? ((long)idA << 32) | (uint)idB : ((long)idB << 32) | (uint)idA;
                    if (!before.TryGetValue(key, out Pair pair))
                    {
                        pair = new Pair { a = a, b = b, trigger = a.trigger || b.trigger };
                        entered.Add(pair);
                    }
                    now[key] = pair;
                }
            }
            foreach (KeyValuePair<long, Pair> old in before)
                if (!now.ContainsKey(old.Key)) exited.Add(old.Value);
            return now;
        }

        static void Deliver(Entry self, string message, object arg)
        {
            GameObject go = self.collider.gameObjectMine;
            Send(go, message, arg);
            if (!ReferenceEquals(self.body, null) && self.body.gameObjectMine != go) Send(self.body.gameObjectMine, message, arg);
        }

        static void Send(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray()) Messages.Send(c, message, arg);
        }
    }
}
