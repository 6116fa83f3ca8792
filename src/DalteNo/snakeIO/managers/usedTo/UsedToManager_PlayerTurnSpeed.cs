using BayatGames.SaveGameFree;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.usedTo
{
    /// <summary>
    /// Keeps a returning player on the turn speed of their first run: the first run saves the local
    /// player's turn speed, later runs set it back.
    /// </summary>
    public class UsedToManager_PlayerTurnSpeed : MonoBehaviour
    {
        public ManagersRefs managersRefs;

        /// <summary>
        /// A string ID. It is looked up by value, so keep it stable.
        /// </summary>
        const string uniqueSaveID = "UsedToManager_PlayerTurnSpeed";

        public void StartMine()
        {
            var snakeModule = managersRefs.localPlayer.snakeModule;
            if (SaveGame.Exists(uniqueSaveID))
            {
                float usedToSpeed = SaveGame.Load<float>(uniqueSaveID, snakeModule.GetTouchRotationSpeed());
                snakeModule.SetTouchRotationSpeed(usedToSpeed);
                Debug.LogFormat("Used to: player turn speed set back to {0}", usedToSpeed);
            }
            else
            {
                SaveGame.Save<float>(uniqueSaveID, snakeModule.GetTouchRotationSpeed());
                Debug.LogFormat("Used to: first run, player turn speed {0} saved", snakeModule.GetTouchRotationSpeed());
            }
        }
    }
}
