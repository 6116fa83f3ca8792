/*
 * Holds the scene's shared particle emitters for snake and score effects. Awake publishes it as
 * instance when isSimpleSingleton is on, and a star burst goes through EmitFromPool, which moves
 * the one star system to the point and emits there.
 */
using Assets.com.cyborgAssets.particles.Utils;
using UnityEngine;

namespace Assets.com.cyborgAssets.vfx
{
    /// <summary>
    /// The scene's shared particle emitters.
    /// </summary>
    public class VFXParticlesManager : MonoBehaviour
    {
        public static VFXParticlesManager instance;

        [Header("Snake IO")]
        public EmitParticlesCyborg dustParticles_SnakeIO;
        public EmitParticlesCyborg SnakeIO_CollectEnergy;
        public EmitParticlesCyborg SnakeIO_ExplodeBodyPart;

        [Header("Score")]
        public EmitParticlesCyborg starCollectionParticles;

        public bool isSimpleSingleton = true;

        void Awake()
        {
            // With the flag on in several managers, the last to wake becomes instance.
            if (isSimpleSingleton)
            {
                instance = this;
            }
        }

        public void EmitStarCollectionParticlesFromPool(Vector3 position)
        {
            starCollectionParticles.EmitFromPool(position);
        }
    }
}
