/*
 * Holds a serialized reference to the TimeyTracker asset, so a scene keeps that asset in the
 * build.
 */
using UnityEngine;

namespace Assets.com.cyborgAssets.time.timeyTrackerSystem
{
    public class TimeyTrackerReferencor : MonoBehaviour
    {
        [Header("ensures timey object included in build")]
        public TimeyTracker timeTracker;
    }
}
