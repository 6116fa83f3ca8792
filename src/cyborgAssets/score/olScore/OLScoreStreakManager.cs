/*
 * Counts consecutive streak pickups. AddStreak raises the streak, restarts a countdown of
 * streakDuration and announces the new value. If the countdown finishes first, the streak is
 * announced as cancelled and dropped back to 1. Timer progress is forwarded on each update as
 * OnStreakTimerUpdate.
 */
using UnityEngine;
using Assets.com.cyborgAssets.events;

namespace Assets.com.cyborgAssets.score.olScore
{
    public class OLScoreStreakManager : MonoBehaviour
    {

        public static OLScoreStreakManager instance;

        [TextArea]
        public string note = "auto resets with Cyborg ResetLevelState Event";

        public bool isSingleton = true;

        bool _isStreakAlive;
        public int streak = 1;

        public float streakDuration = 3f;
        Timer _streakTimer;

        void Awake()
        {
            if (this.isSingleton)
                instance = this;
        }

        void OnEnable()
        {
            GameEventsCyborg.ResetLevelState += OnResetLevelState;
        }

        void OnDisable()
        {
            GameEventsCyborg.ResetLevelState -= OnResetLevelState;
        }

        void OnResetLevelState()
        {
            ResetStreak();
        }

        public void ResetStreak()
        {
            // Cancelling the pending countdown keeps a stale timer from cancelling a later streak.
            // No cancel event is raised here.
            Timer.Cancel(_streakTimer);
            this.streak = 1;
        }

        public int AddStreak()
        {
            this._isStreakAlive = true;
            this.streak++;
            ResetStreakTimer();

            OLScoreEvents.LaunchOnStreakPoints(this.streak);

            return this.streak;
        }

        void ResetStreakTimer()
        {
            // Example with a duration of 3: pickups at 0 s and 2 s give streaks 2 and 3. With no
            // further pickup by 5 s, OnStreakCancelled(3) fires and the streak returns to 1.
            Timer.Cancel(_streakTimer);
            _streakTimer = Timer.Register(
                streakDuration,
                () =>
                {
                    this._isStreakAlive = false;

                    OLScoreEvents.LaunchOnStreakCancelled(this.streak);
                    ResetStreak();
                },
                (
                    durationPassed) =>
                {
                    OLScoreEvents.LaunchOnStreakTimerUpdate(durationPassed, streakDuration);
                },
                false,
                false,
                this);
        }
    }
}
