// Stand-in for the publisher SDK's static VoodooSauce: nothing is paid (IsPremium is always false); the cohort
// and the rewarded ad's availability and outcome are what the start sets; the rewarded ad ends after a second
// of unscaled game time, an interstitial closes at once; ads and game-finished calls are logged.
using System;
using UnityEngine.StandIn;

public static class VoodooSauce
{
    public static string Cohort = "";
    public static bool RewardedAdAvailable = true;
    public static bool RewardedAdWatched = true;

    static VoodooSauce()
    {
        Engine.ResetHooks += () =>
        {
            Cohort = "";
            RewardedAdAvailable = true;
            RewardedAdWatched = true;
        };
    }

    public static string GetPlayerCohort() { return Cohort ?? ""; }

    public static bool IsPremium() { return false; }

    public static void HideCrossPromo() { }

    public static bool IsRewardedVideoAvailable() { return RewardedAdAvailable; }

    public static void ShowRewardedVideo(Action<bool> onComplete, string tag)
    {
        bool watched = RewardedAdAvailable && RewardedAdWatched;
        Engine.Log("VoodooSauce.ShowRewardedVideo " + tag + ": " + (watched ? "watched" : RewardedAdAvailable ? "skipped" : "not available"));
        Timer.Register(1f, () => onComplete?.Invoke(watched), null, false, true);
    }

    public static void ShowInterstitial(Action onClosed, bool ignoreConditions, string tag)
    {
        Engine.Log("VoodooSauce.ShowInterstitial " + tag);
        onClosed?.Invoke();
    }

    public static void OnGameFinished(bool levelComplete, float score)
    {
        Engine.Log("VoodooSauce.OnGameFinished levelComplete=" + levelComplete + " score=" + score.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
}
