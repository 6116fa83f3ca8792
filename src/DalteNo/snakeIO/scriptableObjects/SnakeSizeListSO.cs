using System.Collections.Generic;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.scriptableObjects
{
    /// <summary>
    /// The size levels in order, level 0 first.
    /// </summary>
    public class SnakeSizeListSO : ScriptableObject
    {
        public List<SnakeSizeSO> list;

        /// <summary>
        /// Any level past the end gets the last entry, so a snake keeps growing on the biggest
        /// level.
        /// </summary>
        public SnakeSizeSO GetSnakeSizeSO(int level)
        {
            if (level >= list.Count)
            {
                return list[list.Count - 1];
            }
            return list[level];
        }
    }
}
