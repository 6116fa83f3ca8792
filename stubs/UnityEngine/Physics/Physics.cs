// Stand-in for the Unity engine (UnityEngine.Physics, RaycastHit, LayerMask): the queries on the colliders'
// shapes, honouring layer masks and hitting triggers; the transforms are always in sync.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Physics
    {
        static Physics() { Engine.ResetHooks += () => autoSyncTransforms = true; }

        public static bool autoSyncTransforms { get; set; } = true;

        /// <summary>
        /// Empty because the queries read the transforms directly, whereas Unity pushes pending
        /// transform changes into its physics scene here.
        /// </summary>
        public static void SyncTransforms() { }

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask)
        {
            int count = 0;
            foreach (Collider c in PhysicsWorld.Candidates(layerMask))
            {
                if (count >= results.Length) break;
                if (PhysicsWorld.CapsuleOverlaps(position, position, radius, c.WorldShape())) results[count++] = c;
            }
            return count;
        }

        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask)
        {
            foreach (Collider c in PhysicsWorld.Candidates(layerMask))
                if (PhysicsWorld.CapsuleOverlaps(start, end, radius, c.WorldShape())) return true;
            return false;
        }

        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance, int layerMask)
        {
            if (direction.sqrMagnitude == 0f) return 0;
            direction = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (Collider c in PhysicsWorld.Candidates(layerMask))
            {
                if (PhysicsWorld.Raycast(origin, direction, maxDistance, c.WorldShape(), out float distance, out Vector3 normal))
                    hits.Add(new RaycastHit { normal = normal, distance = distance });
            }
            // Hits come back nearest first, whereas Unity leaves the order of these results
            // undefined.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            int count = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < count; i++) results[i] = hits[i];
            return count;
        }
    }

    public struct RaycastHit
    {
        public Vector3 normal { get; internal set; }
        internal float distance;
    }

    public struct LayerMask
    {
        int mask;

        public static implicit operator int(LayerMask layerMask) { return layerMask.mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { mask = intVal }; }
    }
}
