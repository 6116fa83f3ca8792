// Stand-in for the author's analytics helper (Assets.com.cyborg3dParty.gameAnalytics.GameAnalyticsCyborg):
// a design event is logged; a first-time-only one once per key, the key kept in PlayerPrefs.
using UnityEngine;
using UnityEngine.StandIn;

namespace Assets.com.cyborg3dParty.gameAnalytics
{
    public static class GameAnalyticsCyborg
    {
        public static void NewDesignEventFirstTimeOnly(string eventId, string onceKey)
        {
            if (PlayerPrefs.HasKey(onceKey)) return;
            PlayerPrefs.SetInt(onceKey, 1);
            Engine.Log("GameAnalytics design event: " + eventId);
        }
    }
}
