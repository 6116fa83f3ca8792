/*
 * Static analytics hooks: the start and end methods are empty, and only the progress method sends
 * an event.
 */
using Assets.com.cyborg3dParty.gameAnalytics;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers
{
    public class AnalyticsManagerSnakeIO : MonoBehaviour
    {
        public static void LogGameStartVoodoo()
        {
        }

        public static void LogGameEndVoodoo(int score)
        {
        }

        public static void LogGameEndOurs(float progressPercentageInHundreds)
        {
            // The cast truncates, so 47.3 becomes 9 and the event name reads GA_LEVEL_9.
            int progressInTens = (int)(progressPercentageInHundreds / 5);
            string progressString = "GA_LEVEL_" + progressInTens.ToString();
            GameAnalyticsCyborg.NewDesignEventFirstTimeOnly(progressString, progressString);
        }
    }
}
