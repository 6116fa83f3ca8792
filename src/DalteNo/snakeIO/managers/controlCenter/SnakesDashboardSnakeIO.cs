/*
 * Sets AI tuning values on every snake in the hub's snakesList: maximum speed, default turn speed
 * and escape turn speed, one setter each.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.controlCenter
{
    public class SnakesDashboardSnakeIO : MonoBehaviour
    {
        public ManagersRefs managersRefs;

        public void SetAIMaxSpeed(float newAIMaxSpeed)
        {
            List<Assets.com.DalteNo.snakeIO.snake.SnakeRefsCore> refsCoreList =
                managersRefs.snakesList;
            // Only snakes in the list at call time change; snakes added later keep whatever value
            // they had.
            for (int i = 0; i < refsCoreList.Count; i++)
            {
                var refsCore = refsCoreList[i];
                // The value is applied as given, with no clamping, so zero or negative values pass
                // straight through.
                refsCore.snakeModule.AIMaximumSpeed = newAIMaxSpeed;
            }
        }

        public void SetAIDefaultTurnSpeed(float newTurnSpeed)
        {
            List<Assets.com.DalteNo.snakeIO.snake.SnakeRefsCore> refsCoreList =
                managersRefs.snakesList;
            for (int i = 0; i < refsCoreList.Count; i++)
            {
                var refsCore = refsCoreList[i];
                refsCore.snakeModule.AI_DEFAULT_TOUCH_ROTATION_SPEED = newTurnSpeed;
            }
        }

        public void SetAIEscapeTurnSpeed(float newEscapeTurnSpeed)
        {
            List<Assets.com.DalteNo.snakeIO.snake.SnakeRefsCore> refsCoreList =
                managersRefs.snakesList;
            for (int i = 0; i < refsCoreList.Count; i++)
            {
                var refsCore = refsCoreList[i];
                refsCore.snakeModule.AI_ESCAPE_ROTATION_SPEED = newEscapeTurnSpeed;
            }
        }
    }
}
