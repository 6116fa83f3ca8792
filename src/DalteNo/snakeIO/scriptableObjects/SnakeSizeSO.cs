using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.scriptableObjects
{
    /// <summary>
    /// One size level of a snake: its scale, spacing and camera distance, and the points past which
    /// the snake reaches the next level.
    /// </summary>
    public class SnakeSizeSO : ScriptableObject
    {
        [Tooltip("Points to pass to go up to the next level")]
        public long pointsThreshold = 100;

        [Header("Snake")]
        public Vector3 scale = Vector3.one;
        public float minDistanceToHead = .25f;
        public float distanceBetweenPieces = 1;
        public float minRecordDistance = .1f;

        [Header("Camera")]
        public float cameraLocalZTranslation = -1;

        [Header("Dust particles")]
        public float particleStartSize = 1;
        public float particleStartSpeed = 1;

        [Header("Auto")]
        [Tooltip("Set once the level has moved the camera, so it moves it only once")]
        public bool isSizeUsed;
    }
}
