using Assets.com.DalteNo.snakeIO.constants;
using BayatGames.SaveGameFree;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.usedTo
{
    /// <summary>
    /// A player who played before the energy skin groups came keeps the one energy look they know:
    /// every ground skin gets the default energy group.
    /// </summary>
    public class UsedToManager_MultipleEnergySkins : MonoBehaviour
    {
        public ManagersRefs managersRefs;

        /// <summary>
        /// Progress from before this module means a saved score but no key of this module yet. The
        /// first run with the module saves the answer under the key either way, and later runs
        /// follow it.
        /// </summary>
        public void TryUsedTo()
        {
            string uniqueSaveID = ConstantsUsedToIDs.UsedToManager_MultipleEnergySkins;
            bool keepOneEnergySkin;
            if (SaveGame.Exists(uniqueSaveID))
            {
                keepOneEnergySkin = SaveGame.Load<bool>(uniqueSaveID, false);
            }
            else
            {
                keepOneEnergySkin = SaveGame.Exists("OLHighScore");
                SaveGame.Save<bool>(uniqueSaveID, keepOneEnergySkin);
            }

            if (keepOneEnergySkin)
            {
                managersRefs.aBTest_RemoveNewEnergy_SnakeIO.RemoveEnergy();
                Debug.Log("Used to: returning player keeps one energy skin");
            }
            else
            {
                Debug.Log("Used to: energy skins unchanged");
            }
        }
    }
}
