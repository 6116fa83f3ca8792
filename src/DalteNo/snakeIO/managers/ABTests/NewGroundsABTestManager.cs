/*
 * Removes a configured set of ground skins from the player's available list when the player's
 * cohort string equals "RemoveNewGrounds". Any other cohort, including null, leaves the list
 * untouched and only logs.
 */
using Assets.com.DalteNo.snakeIO.groundSkins;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.ABTests
{
    public class NewGroundsABTestManager : MonoBehaviour
    {
        public ManagersRefs managersRefs;
        public List<GroundSkin> groundsToRemove;

        [EditorButton]
        public void TryCohortActions()
        {
            string myCohort = VoodooSauce.GetPlayerCohort();

            if (myCohort == "RemoveNewGrounds")
            {
                Debug.LogFormat("removing  new grounds, cohorot = {0}-------------------", myCohort);
                RemoveNewGrounds();
            }
            else
            {
                Debug.LogFormat("Will NOT modify grounds, cohorot = {0}-------------------", myCohort);
            }
        }

        [EditorButton]
        void RemoveNewGrounds()
        {
            // This is the module's own list object, so removing from it changes what the ground
            // skins module offers from then on.
            List<GroundSkin> normalGroundsOfPlayer = managersRefs.groundSkinsModule.list;

            for (int i = 0; i < groundsToRemove.Count; i++)
            {
                // List.Remove drops only the first matching entry and ignores skins that are not
                // in the list.
                normalGroundsOfPlayer.Remove( groundsToRemove[i]);
            }
        }
    }

}
