/*
 * Data for one snake skin: head and body prefabs, the main colour, and a ground-visibility colour
 * checked against the ground skin (zero means no constraint). It also holds the outline colour and
 * spacing values for move-head-only mode.
 */
using Assets.com.DalteNo.snakeIO.enums;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snakeSkins
{
    public class SnakeSkinSO : ScriptableObject
    {
        public GameObject headPrefab;
        public GameObject bodyPrefab;
        public Color color;
        public ColorsEnum colorToPreventGroundVisibility;
        public Color headOutlineColor = new Color(1, 1, 1, 1);

        [Header("Move head only params")]
        public float spawnDistance = 1f;
        public float spawnDistanceIncrement = 0.1f;
    }
}
