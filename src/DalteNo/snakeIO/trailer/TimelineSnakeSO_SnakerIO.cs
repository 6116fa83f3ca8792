using Assets.com.DalteNo.snakeIO.snakeSkins;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.trailer
{
    /// <summary>
    /// One snake of a scripted trailer scene: where it starts, how it looks, how long and how fast
    /// it is. Read by SnakeTimelineModule.ApplyTimelineSnakeSO.
    /// </summary>
    public class TimelineSnakeSO_SnakerIO : ScriptableObject
    {
        [TextArea]
        public string testString;

        [Header("Start pose")]
        public Vector3 position;
        public Vector3 eulerAngles;

        [Header("Snake")]
        public SnakeSkinSO trailerSkin;
        public int snakeLength = 15;
        public int maxLength = 60;
        public float snakeSpeed = 12;

        [Header("Timeline")]
        public float smoothing = 5;
        public bool deactivate = true;
    }
}
