/*
 * Picks list items cyclically by level number, counting from a given first level.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.com.cyborgAssets.utils.strings
{
    public static class ListExtensionsCyborg
    {
        public static T GetItemWrapIndex<T>(this List<T> list, int levelOrder, int firstLevelOrder)
        {
            if (levelOrder < firstLevelOrder)
            {
                Debug.LogError("level order is smaller than start order, will  make it = startLevelOrder");
                levelOrder = firstLevelOrder;
            }

            // Example: with firstLevelOrder 1 and three items, level 5 gives (5-1)%3 = 1, the
            // second item. An empty list makes % divide by zero and throw.
            int index = (levelOrder - firstLevelOrder) % list.Count;

            return list[index];
        }
    }
}
