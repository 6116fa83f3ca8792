/*
 * Pushes pending transform changes to the physics engine once per frame while enabled.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.ABTests.syncTransforms
{
    public class SyncTransformsHelper : MonoBehaviour
    {
        private void Update()
        {
            Physics.SyncTransforms();
        }
    }
}
