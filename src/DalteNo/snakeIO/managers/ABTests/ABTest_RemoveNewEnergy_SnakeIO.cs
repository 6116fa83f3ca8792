/*
 * For the "RemoveNewEnergy" cohort, gives every ground skin in GroundSkinsModule.list the default
 * energy skin group, so ActivateSkin then passes that group on for any listed skin.
 * GroundSkinsManager.Start calls it before applying the default skin.
 */
using Assets.com.DalteNo.snakeIO.energy;
using Assets.com.DalteNo.snakeIO.groundSkins;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.ABTests
{
    public class ABTest_RemoveNewEnergy_SnakeIO : MonoBehaviour
    {
        public ManagersRefs managersRefs;
        public EnergySkinGroupSO defaultEnergySkinGroup;

        [EditorButton]
        public void TryCohortActions()
        {
            string cohorot = VoodooSauce.GetPlayerCohort();
            if (cohorot == "RemoveNewEnergy")
            {
                Debug.LogFormat("removing  new energy, cohorot = {0}------------------------------------------------------------------", cohorot);
                RemoveEnergy();
            }
            else
            {
                Debug.LogFormat("Will NOT modify energy, cohorot = {0}------------------------------------------------------------------", cohorot);
            }
        }

        [EditorButton]
        public void RemoveEnergy()
        {
            List<GroundSkin> groundSkins = managersRefs.groundSkinsModule.list;
            for (int i = 0; i < groundSkins.Count; i++)
            {
                // Overwrites the inspector value on each listed skin. Skins outside the list keep
                // their own group, and the replaced groups are not restored.
                groundSkins[i].energySkinGroupSO = defaultEnergySkinGroup;
            }
        }
    }
}
