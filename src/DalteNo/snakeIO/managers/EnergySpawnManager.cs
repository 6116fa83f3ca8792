/*
 * Keeps the playfield stocked with energy and spawns bursts of it at given positions. Each frame
 * in which EnergyCount is below the minimum adds one energy at a random point in a circle centered
 * between the playfield corners. Every spawn goes through SpawnEnergyRandomShape. It rolls a
 * level, picks the matching prefab and the skin from the last selected ground skin, spawns through
 * the instantiation manager and applies the skin. Bursts run as a coroutine that spaces positions
 * by a delay cached in Awake.
 */
using Assets.com.DalteNo.snakeIO.energy;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Assets.com.DalteNo.snakeIO.managers
{
    public class EnergySpawnManager : MonoBehaviour
    {
        public static EnergySpawnManager instance;
        public ManagersRefs managersRefs;
        [SerializeField]
        int _energyCount;
        public int minimumEnergyCount = 100;
        [Tooltip("Delay between each pair of energy ( usually a frame )")]
        public float energySpawnDelay = 0.016f;

        public bool quadripleLastEnergyExplosion = true;

        WaitForSeconds waitForSeconds;
        public bool isSimpleSingleton = true;

        [Header("Energy params")]
        public int maxEnergyLevel = 5;

        public int EnergyCount
        {
            get => _energyCount;
            set => _energyCount = value;
        }

        void Awake()
        {
            instance = this;
            // Built once, so changing energySpawnDelay after Awake leaves the burst spacing
            // unchanged.
            waitForSeconds = new WaitForSeconds(energySpawnDelay);
        }

        private void Update()
        {
            if(EnergyCount < minimumEnergyCount)
            {
                // Adds at most one energy per frame, so climbing from 0 to the default minimum of
                // 100 takes at least 100 frames.
                SpawnRandomEnergy(true);
            }
        }

        public EnergyModule SpawnEnergyRandomShape(Vector3 position, bool affectsTotalCount = false)
        {
            // The int overload excludes the upper bound, so with maxEnergyLevel 5 the roll is 1 to
            // 5: 1 is small, 2 or 3 medium, 4 or 5 large.
            int rand = UnityEngine.Random.Range(1, maxEnergyLevel + 1);
            var energyPrefab = managersRefs.instantiationManager.snakeEnergyPrefabMedium;
            // Medium is the default and is overridden below; lastSelectedSkin must be set, since
            // it is read without a null check.
            EnergySkinSO energySkinSO = managersRefs.groundSkinsModule.lastSelectedSkin.energySkinGroupSO.mediumEnergy;
            //short
            if (rand < 2)
            {
                energyPrefab = managersRefs.instantiationManager.snakeEnergyPrefab;
                energySkinSO = managersRefs.groundSkinsModule.lastSelectedSkin.energySkinGroupSO.smallEnergy;
            }
            //tall
            else if (rand > 3)
            {
                energyPrefab = managersRefs.instantiationManager.snakeEnergyPrefabLarge;
                energySkinSO = managersRefs.groundSkinsModule.lastSelectedSkin.energySkinGroupSO.largeEnergy;
            }

            EnergyModule energyModule =  SpawnEnergy(position, energyPrefab, rand, affectsTotalCount);
            energyModule.energySkinModule.ApplySkinIfDifferent( energySkinSO);
            return energyModule;
        }

        EnergyModule SpawnEnergy(Vector3 position, GameObject energyPrefab, int energyLevel, bool affectsTotalCount = false)
        {
            managersRefs.instantiationManager.SpawnEnergy(energyPrefab, position);
            // Takes the static lastEnabled as the module of the object just spawned, so nothing
            // that enables another energy may run between the spawn call and this read.
            var energyModule = EnergyModule.lastEnabled;
            energyModule.SetEnergyLevel(energyLevel);
            // Only callers passing true run Initialize; the burst coroutine always passes false.
            if (affectsTotalCount)
                energyModule.Initialize(true);
            return energyModule;
        }

        /// <summary>
        /// Test method for spawning spherical ( randoimlizing position )
        /// </summary>
        [EditorButton]
        public void TestSpawnRandoizedEnergy()
        {
            // Builds 50 points along the diagonal, (0,0,0), (1,0,1) up to (49,0,49), by adding
            // Vector3.one and then zeroing y.
            Vector3[] positions = new Vector3[50];
            positions[0] = Vector3.zero;
            for (int i = 1; i < 50; i++)
            {
                positions[i] = positions[i - 1] + Vector3.one;
                positions[i].y = 0;
            }
            SpawnEnergyRandomizePosition(true, positions);
        }

        public void SpawnEnergyRandomizePosition(bool doubleEnergy, params Vector3[] positions)
        {
            StartCoroutine(this.SpawnEnergyRandomizePositionCoroutine( doubleEnergy, positions));
        }

        IEnumerator SpawnEnergyRandomizePositionCoroutine(bool doubleEnergy, params Vector3[] positions)
        {

            Vector3 randomizePosition = Vector3.zero;
            for (int i = 0; i < positions.Length; i++)
            {
                randomizePosition = positions[i];
                // Random.value lies in 0 to 1, so each point is pushed up to 1.5 units along +x
                // and +z, never backward.
                float x = UnityEngine.Random.value * 1.5f;
                float z = UnityEngine.Random.value * 1.5f;
                randomizePosition.x += x;
                randomizePosition.z += z;
                EnergyModule energyEnabled =SpawnEnergyRandomShape(randomizePosition, false);
                if(i == positions.Length -1  && quadripleLastEnergyExplosion )
                {
                    // Only the last position's energy, both copies when doubled, gets four times
                    // the collection particle count.
                    energyEnabled.iOEatableObject.collectionParticlesEmittionCount *= 4;
                }


                if (doubleEnergy)
                {
                    randomizePosition = positions[i];
                    x = UnityEngine.Random.value * 1.5f;
                    z = UnityEngine.Random.value * 1.5f;
                    randomizePosition.x += x;
                    randomizePosition.z += z;
                    energyEnabled = SpawnEnergyRandomShape(randomizePosition, false);
                    if (i == positions.Length - 1 && quadripleLastEnergyExplosion)
                    {
                        energyEnabled.iOEatableObject.collectionParticlesEmittionCount *= 4;
                    }
                }

                // One wait per position, so both energies of a doubled pair appear in the same
                // frame.
                yield return waitForSeconds;
            }
        }

        public Vector3 GetRandomPosition()
        {
            Vector3 botLeft = managersRefs.playfieldBottomLeft.position;
            Vector3 topRight = managersRefs.playfieldTopRight.position;
            float xMid = (topRight.x - botLeft.x) * 0.5f + botLeft.x;
            float zMid = (topRight.z - botLeft.z) * 0.5f + botLeft.z;
            // The radius comes from the x extent only, so a non-square playfield gets a circle
            // sized by its width; with corners at x -50 and 50 and z -50 and 50, points lie within
            // 50 units of (0,0).
            float diameter = topRight.x - botLeft.x;
            Vector2 mid = new Vector2(xMid, zMid);
            Vector2 random2D = UnityEngine.Random.insideUnitCircle * diameter * 0.5f;
            random2D += mid;
            Vector3 random3D = Vector3.zero;
            random3D.x = random2D.x;
            // The 2D y becomes world z, and world y stays 0.
            random3D.z = random2D.y;
            return random3D;
        }

        [EditorButton]
        public void SpawnRandomEnergy(bool affectsTotalCount = false)
        {
            Vector3 randomPosition = GetRandomPosition();
            SpawnEnergyRandomShape(randomPosition, affectsTotalCount);
        }
    }
}
