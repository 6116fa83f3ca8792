/*
 * For players in the "EasierV1" cohort, TryCohortActions lowers difficulty by writing the
 * configured max speeds and turn speeds into every snake in managersRefs.snakesList. Any other
 * cohort leaves the snakes unchanged and only logs.
 */
using Assets.com.DalteNo.snakeIO.snake;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.ABTests
{
    public class ABTest_Easier : MonoBehaviour
    {
        public ManagersRefs managersRefs;
        [Header("Max speed")]
        public float playerMaxSpeed = 17;
        public float aiMaxSpeed = 15.5f;
        [Header("Turn speed")]
        public float playerTurnSpeed = 500;
        public float aiEscapeTurnSpeed = 200;
        public float aiDefaultTurnSpeed = 300;


        [EditorButton]
        public void TryCohortActions()
        {
            string cohorot = VoodooSauce.GetPlayerCohort();
            if (cohorot == "EasierV1")
            {
                Debug.LogFormat("will change difficulty, cohorot = {0}------------------------------------------------------------------", cohorot);
                MakeGameEasier();
            }
            else
            {
                Debug.LogFormat("will NOT modify difficulty, cohorot = {0}------------------------------------------------------------------", cohorot);
            }
        }

        [EditorButton]
        void MakeGameEasier()
        {
            List<SnakeRefsCore> list = managersRefs.snakesList;
            foreach (var snake in list)
            {
                // Each snake gets both the player and the AI values, so the change holds whichever
                // side drives it. Only snakes already in the list at call time change.
                snake.snakeModule.maximumSpeed = playerMaxSpeed;
                snake.snakeModule.AIMaximumSpeed = aiMaxSpeed;
                snake.snakeModule.SetTouchRotationSpeed(playerTurnSpeed);
                snake.snakeModule.AI_ESCAPE_ROTATION_SPEED = aiEscapeTurnSpeed;
                snake.snakeModule.AI_DEFAULT_TOUCH_ROTATION_SPEED = aiDefaultTurnSpeed;
            }
        }
    }
}
