using System;

namespace Assets.com.cyborgAssets.time.timeyTrackerSystem
{
    [System.Serializable]
    public class TrackedTimeObject
    {
        /// <summary>
        /// Used as the dictionary key, so duplicates break loading.
        /// </summary>
        public string uniqueID;//must be unique for self

        /// <summary>
        /// Local device time, so changing the clock changes countdown results.
        /// </summary>
        public DateTime startTime;//for use with hastimepassed

        /// <summary>
        /// Grows only in interval steps while the tracker timer runs, so time with the game closed
        /// is not counted.
        /// </summary>
        public float accumulatedTimeSeconds;

    }
}
