// Stand-in for the Unity engine (UnityEngine.ParticleSystem): keeps the values that the code sets and counts
// the particles emitted; nothing is simulated or drawn.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        public float startSpeed = 5f;

        [NonSerialized] int emitted;

        // Every particle emitted so far (none dies in the stand-in).
        public int particleCount { get { return emitted; } }

        public void Emit(int count) { emitted += count; }
        public void Emit(EmitParams emitParams, int count) { emitted += count; }

        public struct EmitParams
        {
            public Color startColor;
        }
    }
}
