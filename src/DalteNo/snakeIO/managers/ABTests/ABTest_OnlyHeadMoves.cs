/*
 * When the cohort is "OnlyHeadMoves", switches every snake in managersRefs.snakesList to head-only
 * movement and turns on the AI's random cast order. The disabled variant restores lerpBodyParts
 * movement with the cast order off. Only snakes present in the list at call time change.
 */
using Assets.com.DalteNo.snakeIO.snake;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.ABTests
{
    public class ABTest_OnlyHeadMoves : MonoBehaviour
    {
        public ManagersRefs managersRefs;

        [EditorButton]
        public void TryCohortActions()
        {
            string cohorot = VoodooSauce.GetPlayerCohort();
            if (cohorot == "OnlyHeadMoves")
            {
                Debug.LogFormat("will only move head, cohorot = {0}------------------------------------------------------------------", cohorot);
                ChangeSnakesToOnlyHeadMoves();
            }
            else
            {
                Debug.LogFormat("won't change snake movement, cohorot = {0}------------------------------------------------------------------", cohorot);
            }
        }

        [EditorButton]
        public void ChangeSnakesToOnlyHeadMoves()
        {
            List<SnakeRefsCore> list = managersRefs.snakesList;
            for (int i = 0; i < list.Count; i++)
            {
                // Movement type and AI cast order are set together; the disabled method reverts
                // the same two fields.
                list[i].snakeModule.snakeMovementType = SnakeMovementEnum.onlyHeadMoves;
                list[i].snakeAIModule.randomCastOrderEnabled = true;
            }
        }

        [EditorButton]
        public void ChangeSnakesToOnlyHeadMovesDisabled()
        {
            List<SnakeRefsCore> list = managersRefs.snakesList;
            for (int i = 0; i < list.Count; i++)
            {
                list[i].snakeModule.snakeMovementType = SnakeMovementEnum.lerpBodyParts;
                list[i].snakeAIModule.randomCastOrderEnabled = false;
            }
        }
    }
}
