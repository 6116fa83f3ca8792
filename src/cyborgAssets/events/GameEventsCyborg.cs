using System;

namespace Assets.com.cyborgAssets.events
{
    /// <summary>
    /// Game-wide events: the start of play, and the reset of a level's state (score, coins,
    /// streaks).
    /// </summary>
    public static class GameEventsCyborg
    {
        public static event Action StartGamePlay;
        public static event Action ResetLevelState;

        public static void LaunchStartGamePlay()
        {
            if (StartGamePlay != null)
            {
                StartGamePlay();
            }
        }

        /// <summary>
        /// Raised when a level starts over; score labels, coins and streaks subscribe and reset.
        /// </summary>
        public static void LaunchResetLevelState()
        {
            if (ResetLevelState != null)
            {
                ResetLevelState();
            }
        }
    }
}
