using System.Collections.Generic;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.snake;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.trailer
{
    /// <summary>
    /// Starts a scripted trailer scene: each snake whose controller is Timeline takes the pose,
    /// skin, length and speed of its TimelineSnakeSO_SnakerIO, in aiOrder, and sets off.
    /// </summary>
    public class TimelineManagerTrailerSnakeIO : MonoBehaviour
    {
        public static TimelineManagerTrailerSnakeIO instance;

        [Tooltip("The timeline started last; used when a start names none")]
        public TimelineSO_SnakeIO timeline;
        [Tooltip("Set by SnakeTimelineModule: true while a snake records its path")]
        public bool recordMode;

        public bool isSimpleSingleton = true;

        private Timer startTimer;

        void Awake()
        {
            if (isSimpleSingleton)
            {
                instance = this;
            }
        }

        /// <summary>
        /// A new start cancels a start still waiting, so only the last one runs.
        /// </summary>
        public void StartTimelineWithDelay(float delay = 1f, TimelineSO_SnakeIO timeline = null)
        {
            if (timeline != null)
            {
                this.timeline = timeline;
            }

            Timer.Cancel(startTimer);
            startTimer = Timer.Register(delay, StartTimelineImmediate, null, false, false, this);
        }

        public void StartTimelineImmediate()
        {
            List<SnakeRefsCore> timelineSnakes = GetTimelineSnakesInOrder();
            int count = Mathf.Min(timelineSnakes.Count, timeline.list.Count);

            for (int i = 0; i < count; i++)
            {
                SnakeRefsCore snakeRefsCore = timelineSnakes[i];
                SnakeTimelineModule timelineModule = snakeRefsCore.timelineModule;

                timelineModule.ApplyTimelineSnakeSO(timeline.list[i]);
                timelineModule.ApplySkinDefault();
                SetLength(snakeRefsCore, timelineModule.timelineLength);
                snakeRefsCore.snakeModule.Speed = timelineModule.speed;

                // The head starts on its timeline point, facing the timeline's way; the point that the
                // head turns toward gradually faces it too, or the head would turn back.
                snakeRefsCore.snakeModule.MoveSnakeToImmediate(snakeRefsCore.timelinePoint.position);
                snakeRefsCore.snakeModule.GetHead().rotation = snakeRefsCore.timelinePoint.rotation;
                snakeRefsCore.snakeModule.pointToLookAtGradually.rotation = snakeRefsCore.timelinePoint.rotation;

                snakeRefsCore.snakeController.UnPauseSnake();
            }

            Debug.LogFormat("Timeline started with {0} snakes, record mode = {1}", count, recordMode);
        }

        private List<SnakeRefsCore> GetTimelineSnakesInOrder()
        {
            List<SnakeRefsCore> timelineSnakes = new List<SnakeRefsCore>();
            List<SnakeRefsCore> snakesList = ManagersRefs.instance.snakesList;
            for (int i = 0; i < snakesList.Count; i++)
            {
                if (snakesList[i].snakeController.movementType == SnakeController.MovementTypeEnum.Timeline)
                {
                    timelineSnakes.Add(snakesList[i]);
                }
            }

            timelineSnakes.Sort((a, b) => a.timelineModule.aiOrder.CompareTo(b.timelineModule.aiOrder));
            return timelineSnakes;
        }

        /// <summary>
        /// Never shorter than the head alone.
        /// </summary>
        private void SetLength(SnakeRefsCore snakeRefsCore, int length)
        {
            length = Mathf.Max(1, length);
            List<Transform> bodyParts = snakeRefsCore.snakeModule.bodyParts;

            if (bodyParts.Count > length)
            {
                snakeRefsCore.snakeSizeModule.CutAllPartsFrom(length);
            }

            while (bodyParts.Count < length)
            {
                snakeRefsCore.snakeSizeModule.AddBodyPart();
            }
        }
    }
}
