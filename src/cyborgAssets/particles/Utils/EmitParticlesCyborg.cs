using UnityEngine;

namespace Assets.com.cyborgAssets.particles.Utils
{
    /// <summary>
    /// One particle system used as an emitter: each call moves it to the point and emits its count
    /// there, so a single system serves every burst.
    /// </summary>
    public class EmitParticlesCyborg : MonoBehaviour
    {
        public ParticleSystem particleSystemMine;
        public int count = 10;

        public void Emit(Vector3 position)
        {
            particleSystemMine.transform.position = position;
            particleSystemMine.Emit(count);
        }

        public void Emit(Vector3 position, Color color)
        {
            particleSystemMine.transform.position = position;
            ParticleSystem.EmitParams emitParams = new ParticleSystem.EmitParams();
            emitParams.startColor = color;
            particleSystemMine.Emit(emitParams, count);
        }

        /// <summary>
        /// The one system is the pool: its particles are reused by every burst.
        /// </summary>
        public void EmitFromPool(Vector3 position)
        {
            Emit(position);
        }
    }
}
