/*
 * Holds a static reference to the water objects; the last Awake with isSimpleSingleton set becomes
 * instance.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers
{
    public class EnvironmentRefs : MonoBehaviour
    {
        public static EnvironmentRefs instance;

        [Header("Refs")]
        public GameObject[] waterGOs;
        public bool isSimpleSingleton = true;

        void Awake()
        {
            if(isSimpleSingleton)
            instance = this;
        }
    }
}
