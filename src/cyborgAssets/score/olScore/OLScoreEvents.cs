/*
 * Static event hub for the score system. Score, high-score and streak producers call the Launch
 * methods, and each method raises its event only when something is subscribed, so launching with
 * no listeners does nothing. The GUI scripts subscribe in OnEnable and unsubscribe in OnDisable.
 */
using System;
using UnityEngine;

namespace Assets.com.cyborgAssets.score.olScore
{

    public class OLScoreEvents
    {

        public static event Action<long> OnNewHighScore;

        public static event Action<long> OnUpdateScore;

        /// <summary>
        /// Carries the streak value reached just before the streak manager drops it back to 1.
        /// </summary>
        public static event Action<int> OnStreakCancelled;
        public static event Action<int> OnStreakPoints;

        [EditorButton]
        public static void LaunchOnStreakPoints(int streak)
        {
            if (OnStreakPoints != null)
                OnStreakPoints(streak);

        }

        /// <summary>
        /// Carries the elapsed time and the total streak duration, so a listener can show the
        /// fraction that remains.
        /// </summary>
        public static event Action<float, float> OnStreakTimerUpdate; 
        [EditorButton]
		public static void LaunchOnStreakTimerUpdate(float passedDuration, float totalDuration)
		{
			if (OnStreakTimerUpdate != null)
				OnStreakTimerUpdate(passedDuration, totalDuration);
		}
        

        [EditorButton]
        public static void LaunchOnStreakCancelled(int streak)
        {
            if (OnStreakCancelled != null)
                OnStreakCancelled(streak);

        }

        [EditorButton]
        public static void LaunchOnUpdateScore(long newScore)
        {
            if (OnUpdateScore != null)
                OnUpdateScore(newScore);

        }

        [EditorButton]
        public static void LaunchOnNewHighScore(long newHighScore)
        {
            if (OnNewHighScore != null)
                OnNewHighScore(newHighScore);

        }

    }
}
