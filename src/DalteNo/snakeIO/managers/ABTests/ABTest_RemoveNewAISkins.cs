/*
 * For the "RemoveNewAISkins" cohort, replaces the skins list held by ManagersRefs with
 * oldSkinsList; other cohorts keep the current list.
 */
using Assets.com.DalteNo.snakeIO.snakeSkins;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.ABTests
{
    public class ABTest_RemoveNewAISkins : MonoBehaviour
    {
        public ManagersRefs managersRefs;

        public SnakeSkinsListSO oldSkinsList;

        [EditorButton]
        public void TryCohortActions()
        {
            string cohorot = VoodooSauce.GetPlayerCohort();
            if(cohorot == "RemoveNewAISkins")
            {
                Debug.LogFormat("will remove new ai skins, cohorot = {0}------------------------------------------------------------------", cohorot);
                UseOldSkinsList();
            }
            else
            {
                Debug.LogFormat("ai skins intacted, cohorot = {0}------------------------------------------------------------------", cohorot);
            }
        }

        [EditorButton]
        void UseOldSkinsList()
        {
            // Only the ManagersRefs reference is swapped; neither list asset is edited.
            managersRefs.snakeSkinsListSO = oldSkinsList;
        }
    }
}
