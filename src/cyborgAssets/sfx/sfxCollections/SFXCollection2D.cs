/*
 * Scene-wide registry of sound sources that other scripts reach through the static instance, which
 * the last Awake overwrites. PlayStairCaseBallReflection picks a staircase shot by level and plays
 * it through ClaireSFX alongside other sounds.
 */
using UnityEngine;
using Assets.com.cyborgAssets.sfx.clairSystem;

namespace Assets.com.cyborgAssets.sfx.sfxCollections
{
    public class SFXCollection2D : MonoBehaviour
    {


        public static SFXCollection2D instance;

        public AudioSource highScore_moveItRight;
        public AudioSource flag_moveItRight;
        public AudioSource newCharacter_moveItRight;
        public AudioSource lose_moveItRight;
        public AudioSource selectCharacter;

        public AudioSource[] staircaseShots_moveItRight;

        [Header("Crashy Car")]
        public AudioSource coinCollect_crashyCar;


        public AudioSource carHit_crashyCar;
        public AudioSource carDestruction_crashyCar;

        [Header("Blocks48")]

        public AudioSource blocks48_blockFall;
        public AudioSource blocks48_blockMerge;
        public AudioSource blocks48_1024Explosion;
        public AudioSource blocks48_levelUp;
        public AudioSource blocks48_multiplierUp;
        public AudioSource blocks48_newHighScore;
        public AudioSource blocks48_cantMove;
        public AudioSource blocks48_swap;

        void Awake()
        {
            instance = this;
        }

        public void PlayStairCaseBallReflection(int level)
        {
            int min = 0;
            int max = staircaseShots_moveItRight.Length - 1;

            // Out-of-range levels use the nearest end: with five shots, level 7 plays index 4 and
            // level -1 plays index 0. An empty array leaves no valid index, so the lookup throws.
            level = Mathf.Clamp(level, min, max);
            ClaireSFX.TryPlayNormalSFXInParallel(this.staircaseShots_moveItRight[level]);

        }
    }
}
