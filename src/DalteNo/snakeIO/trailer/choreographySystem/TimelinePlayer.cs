/*
 * Editor-button entry points that each pick a timeline asset and pass it, together with a start
 * delay, to the trailer's timeline manager, which is reached through trailerRefs. Only the first
 * and the kill-5 timelines have start methods here.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.trailer.choreographySystem
{
    /// <summary>
    /// This thing plays all timelines
    /// </summary>
    public class TimelinePlayer : MonoBehaviour
    {
        public TrailerRefs trailerRefs;

        [Header("Timeline Scriptable Objects")]
        public TimelineSO_SnakeIO t_1_firstTimeline;
        public TimelineSO_SnakeIO t_3_kill5SnakesTimeline;
        public TimelineSO_SnakeIO t_5_kill5SnakesTimeline;

        [EditorButton]
        public void Start_1_FirstTimeline(float _delay)
        {
            StartTimelineWithDelay(_delay, t_1_firstTimeline);
        }
        [EditorButton]
        public void Start_5_Kill5SnakesTimeline(float _delay)
        {
            StartTimelineWithDelay(_delay, t_5_kill5SnakesTimeline);
        }

        /// <summary>
        /// Shared forwarder: the delay and the asset are passed unchanged to the manager's
        /// StartTimelineWithDelay, which does the actual timing.
        /// </summary>
        void StartTimelineWithDelay(float _delay, TimelineSO_SnakeIO timelineSO)
        {
            TimelineManagerTrailerSnakeIO timelineManager = trailerRefs.timelineManagerTrailerSnakeIO;
            timelineManager.StartTimelineWithDelay(_delay, timelineSO);
        }
    }
}
