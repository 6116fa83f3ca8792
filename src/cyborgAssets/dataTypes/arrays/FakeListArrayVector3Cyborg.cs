using System;
using UnityEngine;

namespace Assets.com.cyborgAssets.dataTypes.arrays
{
    /// <summary>
    /// A fixed-size ring of positions: adding never allocates, and once full each new item takes
    /// the place of the oldest.
    /// </summary>
    [Serializable]
    public class FakeListArrayVector3Cyborg
    {
        public Vector3[] array;
        public int length;
        [Tooltip("Index of the slot the next item goes to")]
        public int nextIndex;

        public FakeListArrayVector3Cyborg(int length)
        {
            this.length = length;
            array = new Vector3[length];
            nextIndex = 0;
        }

        public void AddItem(Vector3 item)
        {
            array[nextIndex] = item;
            nextIndex = (nextIndex + 1) % length;
        }
    }
}
