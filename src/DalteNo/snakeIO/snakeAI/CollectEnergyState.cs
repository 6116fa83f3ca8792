/*
 * AI state that steers toward the energy returned by GetNearEnergy and, once there, keeps moving
 * forward until a timer picks the next target. Execute hands control to wanderState whenever the
 * snake turns away from other snakes or walls, and the timer does the same when no energy is
 * found. Execute latches reachedDestination, the timer callback reads and clears it, and Exit
 * clears it again and cancels the timer.
 */
namespace Assets.com.DalteNo.snakeIO.snakeAI
{
    using Assets.com.cyborgAssets.finiteStateMachine.simpleFSM;
    using UnityEngine;
    public class CollectEnergyState : MonoBehaviour, ISimpleStateCyborg
    {
        public SimpleStateMachineCyborg simpleStateMachineCyborg;
        public SnakeAIModule snakeAIModule;

        private Vector3 pointToLookAt;
        public float checkInterval = .25f;
        private Timer timer;
        public bool reachedDestination;

        public Collider tempCollider;
        #region ISimpleState implementation
        public void Enter(SimpleStateMachineCyborg _simpleStateMachineCyborg)
        {
            simpleStateMachineCyborg = _simpleStateMachineCyborg;

            // With no energy in range, the state switches to wander at once and registers no
            // timer.
            Collider collider = snakeAIModule.GetNearEnergy();
            if (collider != null)
            {
                pointToLookAt = collider.transform.position;
            }
            else
            {
                _simpleStateMachineCyborg.ChangeState(snakeAIModule.wanderState);
                return;
            }

            // The callback does nothing until the destination is reached, so the current target is
            // never replaced mid-approach.
            timer = Timer.Register(checkInterval, () =>
            {
                if (!reachedDestination)
                {
                    return;
                }
                tempCollider = snakeAIModule.GetNearEnergy();
                if (tempCollider != null)
                {
                    reachedDestination = false;
                    pointToLookAt = tempCollider.transform.position;
                }
                else
                {
                    _simpleStateMachineCyborg.ChangeState(snakeAIModule.wanderState);
                    return;
                }
            }, null, true, false, this);
        }
        public void Execute()
        {
            if (snakeAIModule.RotateAwayFromOtherSnakes())
            {
                simpleStateMachineCyborg.ChangeState(snakeAIModule.wanderState);
                return;
            }

            //First check if rotate away from walls and change state
            if (snakeAIModule.RotateAwayFromWalls())
            {
                simpleStateMachineCyborg.ChangeState(snakeAIModule.wanderState);
                return;
            }

            //if we reached destination then move forward
            if (reachedDestination || snakeAIModule.didReachDestination(pointToLookAt))
            {
                reachedDestination = true;
                snakeAIModule.snakeRefsCore.snakeModule.MoveForward();
                return;
            }

            //Rotate for correct position
            snakeAIModule.snakeRefsCore.snakeModule.Move(pointToLookAt);

        }

        public void Exit()
        {
            reachedDestination = false;
            Timer.Cancel(timer);
        }
        #endregion
    }
}
