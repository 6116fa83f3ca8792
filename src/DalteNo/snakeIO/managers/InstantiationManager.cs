/*
 * Spawns energy prefabs under one parent through the pooling Spawn extension and resets the
 * eatable state of each spawned object.
 */
using Assets.com.cyborgAssets.packs.ioPack.eat;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.com.DalteNo.snakeIO.managers
{
    public class InstantiationManager : MonoBehaviour
    {
        /// <summary>
        /// Keeps values saved under the old field name parentHolder.
        /// </summary>
        [FormerlySerializedAs("parentHolder")]
        public Transform energyParent;
        public GameObject snakeEnergyPrefab;
        public GameObject snakeEnergyPrefabMedium;
        public GameObject snakeEnergyPrefabLarge;

        /// <summary>
        /// Added for condenstation memory
        /// </summary>
        public GameObject SpawnEnergy(GameObject _prefab, Vector3 position)
        {
            GameObject instance = _prefab.Spawn(energyParent, position, Quaternion.identity);
            // Reads the static lastEnabled as the object just spawned, so the reset reaches it
            // only if nothing else enabled an eatable in between.
            var eatableObject = IOEatableObject.lastEnabled;
            eatableObject.ResetStateFromPool();
            return instance;
        }

        /// <summary>
        /// Moved to new spawn method, to avoid instantiating method
        /// </summary>
        public GameObject SpawnEnergy_DEPRICATED(Vector3 position)
        {
            // Always spawns snakeEnergyPrefab; the overload above takes the prefab as a parameter
            // instead.
            GameObject instance = snakeEnergyPrefab.Spawn(energyParent, position, Quaternion.identity);
            var eatableObject = IOEatableObject.lastEnabled;
            eatableObject.ResetStateFromPool();
            return instance;
        }

        [EditorButton]
        public void TestInstantiateEnergy()
        {
            SpawnEnergy_DEPRICATED(Vector3.one);
        }
    }
}
