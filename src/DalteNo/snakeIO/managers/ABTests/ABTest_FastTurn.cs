/*
 * Sets the local player's touch rotation speed to 500 when the cohort is "FastTurn"; other cohorts
 * keep the current speed and only log.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.ABTests
{
    public class ABTest_FastTurn : MonoBehaviour
    {
        public ManagersRefs managersRefs;

        [EditorButton]
        public void TryCohortActions()
        {
            string cohorot = VoodooSauce.GetPlayerCohort();
            if (cohorot == "FastTurn")
            {
                Debug.LogFormat("will turn fast, cohorot = {0}------------------------------------------------------------------", cohorot);
                MakePlayerTurnFast();
            }
            else
            {
                Debug.LogFormat("won't change turn speed, cohorot = {0}------------------------------------------------------------------", cohorot);
            }
        }

        [EditorButton]
        void MakePlayerTurnFast()
        {
            // Only the local player changes; AI snakes keep their rotation speeds.
            managersRefs.localPlayer.snakeModule.SetTouchRotationSpeed(500);
        }
    }
}
