/*
 * Decides when the ground skin changes. At scene start it runs two A/B test hooks and applies the
 * default skin. On play presses it switches to a different random skin for a returning player's
 * first press and every changeSkinEveryLosses presses.
 */
using BayatGames.SaveGameFree;
using Assets.com.DalteNo.snakeIO.managers;
using UnityEngine;
namespace Assets.com.DalteNo.snakeIO.groundSkins
{
    /// <summary>
    /// The goal is for the player to get the same skin a few time in a row
    /// </summary>
    public class GroundSkinsManager : MonoBehaviour
    {
        public ManagersRefs managersRefs;
        [Tooltip("Can be null, setting it ensures a random skin ( not a duplicate skin )")]
        public GroundSkin defaultSkin;
        public bool disableDefaultSkinSystem;
        public bool disableRandomSkinSystem;

        [Header("Public for debug")]
        public int playButtonCount;
        public bool playerPlayedBefore;
        public bool startWasPressed;
        public int changeSkinEveryLosses = 3;

        private void Start()
        {
            // The energy A/B test runs before the default skin is applied, so any replaced energy
            // group is the one ActivateSkin passes on.
            managersRefs.newGroundsABTestManager.TryCohortActions();
            managersRefs.aBTest_RemoveNewEnergy_SnakeIO.TryCohortActions();
            if(defaultSkin != null && !disableDefaultSkinSystem)
            {
                managersRefs.groundSkinsModule.ActivateSkin(defaultSkin);
            }
        }

        [EditorButton]
        public void LocalPlayerPlayButtonActions()
        {
            if (disableRandomSkinSystem)  return;

            // The saved flag marks a player who pressed play in an earlier session; it is written
            // true at the end of every call.
            playerPlayedBefore = SaveGame.Load<bool>("PlayerPlayedBefore_menu", false);
            if (playerPlayedBefore && !startWasPressed)
            {
                ManagersRefs.instance.groundSkinsModule.ActivateSkinRandomDifferent();
            }
            playButtonCount ++;
            // With 3, presses bring the counter to 1, 2 and 3 with no change. The fourth makes 4 >
            // 3, resets it to 1 and changes the skin, so later changes fall on presses 7, 10 and
            // so on.
            if (playButtonCount > changeSkinEveryLosses)
            {
                playButtonCount = 1;
                managersRefs.groundSkinsModule.ActivateSkinRandomDifferent();
            }

            startWasPressed = true;
            SaveGame.Save<bool>("PlayerPlayedBefore_menu", true);
        }
    }
}
