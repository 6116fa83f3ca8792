using UnityEngine;

namespace Assets.com.cyborgAssets.ioGames.crown
{
    /// <summary>
    /// The crown under a player's head. Only the leader's crown is shown; lastActiveInstance is the
    /// one shown now, so the scoreboard can hide it when the lead changes.
    /// </summary>
    public class CrownModuleCyborg : MonoBehaviour
    {
        public static CrownModuleCyborg lastActiveInstance;
    }
}
