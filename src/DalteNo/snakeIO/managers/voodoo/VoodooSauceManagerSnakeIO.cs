using System;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.voodoo
{
    /// <summary>
    /// The game's side of the publisher SDK: its ads and the end-of-game report go through here.
    /// </summary>
    public class VoodooSauceManagerSnakeIO : MonoBehaviour
    {
        public bool IsRewardedAdAvailable()
        {
            return VoodooSauce.IsRewardedVideoAvailable();
        }

        /// <summary>
        /// finished gets true only when the player watched the ad to its end.
        /// </summary>
        public void ShowRewardedVideo(Action<bool> finished)
        {
            VoodooSauce.ShowRewardedVideo(finished, "rewarded");
        }

        /// <summary>
        /// onClosed always runs, also when no interstitial is shown.
        /// </summary>
        public void ShowInterstitial(Action onClosed)
        {
            VoodooSauce.ShowInterstitial(onClosed, false, "interstitial");
        }

        /// <summary>
        /// An io game has no level to complete: a run ends when the player dies.
        /// </summary>
        public static void OnGameFinished(float score)
        {
            VoodooSauce.OnGameFinished(false, score);
        }
    }
}
