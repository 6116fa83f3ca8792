/*
 * Keeps an AI snake moving straight and turning away from walls each tick, ignoring the turn
 * result that other states use to switch to wandering; Enter only stores the state machine.
 */
namespace Assets.com.DalteNo.snakeIO.snakeAI
{
    using Assets.com.cyborgAssets.finiteStateMachine.simpleFSM;
    using UnityEngine;
    public class MoveForwardState : MonoBehaviour, ISimpleStateCyborg
    {
        public SimpleStateMachineCyborg simpleStateMachineCyborg;
        public SnakeAIModule snakeAIModule;

        #region ISimpleState implementation
        public void Enter(SimpleStateMachineCyborg _simpleStateMachineCyborg)
        {
            simpleStateMachineCyborg = _simpleStateMachineCyborg;
        }

        public void Execute()
        {
            snakeAIModule.MoveForward();
            snakeAIModule.RotateAwayFromWalls();
        }

        public void Exit()
        {

        }
        #endregion
    }
}
