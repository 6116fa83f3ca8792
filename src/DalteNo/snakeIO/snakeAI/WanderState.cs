/*
 * Wandering AI state. Each step, it first lets the module avoid other snakes, then walls, and
 * otherwise steers toward a stored target point. On Enter it registers two timers: one re-rolls
 * the target every changeDecisionEvery seconds, and the other switches the machine to the
 * energy-collection state after switchToCollectEnergyAfter seconds. Exit cancels both timers.
 */
using System;
using Assets.com.cyborgAssets.finiteStateMachine.simpleFSM;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snakeAI
{
    public class WanderState : MonoBehaviour, ISimpleStateCyborg
    {
        public SimpleStateMachineCyborg simpleStateMachineCyborg;
        public SnakeAIModule snakeAIModule;
        /// <summary>
        /// The current steering target. It is set straight ahead on Enter and replaced by
        /// RandomizePointToLookAt.
        /// </summary>
        Vector3 pointToLookAt;
        Timer timer;
        Timer collectEnergyTimer;

        public float changeDecisionEvery = 0.5f;
        /// <summary>
        /// Cumulative cut-offs on a single Random.value draw. Below 0.2 the snake turns left, from
        /// 0.2 to 0.4 it turns right, and otherwise (60%) it goes forward. If turnRightThreshold is
        /// not above turnLeftThreshold, right is never picked.
        /// </summary>
        public float turnLeftThreshold = 0.2f;
        public float turnRightThreshold = 0.4f;

        [Header("Change state")]
        public float switchToCollectEnergyAfter = 1f;


        public void Enter(SimpleStateMachineCyborg _simpleStateMachineCyborg)
        {
            // Stored so the closure below changes state on the same machine that entered this
            // state.
            simpleStateMachineCyborg = _simpleStateMachineCyborg;

            var head = snakeAIModule.snakeRefsCore.snakeModule.GetHead();
            pointToLookAt = snakeAIModule.GetPointMoveForward();

            var SwitchToCollectEnergyInClosure = new Action(() =>
            {
                simpleStateMachineCyborg.ChangeState(snakeAIModule.collectEnergyState);
            });
            var randomizePointClosure = new Action(() =>
            {
                RandomizePointToLookAt();
            });

            collectEnergyTimer = Timer.Register(switchToCollectEnergyAfter, SwitchToCollectEnergyInClosure, null, false, true, this);
            timer = Timer.Register(changeDecisionEvery, randomizePointClosure, null, true, false, this);
        }

        private void RandomizePointToLookAt()
        {
            var random = UnityEngine.Random.value;

            if(random < turnLeftThreshold)
            {
                pointToLookAt = snakeAIModule.GetPointMoveLeft();
            }
            else if(random < turnRightThreshold)
            {
                pointToLookAt = snakeAIModule.GetPointMoveRight();
            }
            else
            {
                pointToLookAt = snakeAIModule.GetPointMoveForward();
            }
        }

        public void Execute()
        {
            bool didRotateFromOtherSnakesLocal = snakeAIModule.RotateAwayFromOtherSnakes();
            if (didRotateFromOtherSnakesLocal)
            {
                // Target points are computed from the head's pose at the moment they are drawn, so
                // a fresh one is drawn after any avoidance move.
                RandomizePointToLookAt();
                return;
            }

            bool didRotateFromWalls = snakeAIModule.RotateAwayFromWalls();
            if (didRotateFromWalls)
            {
                RandomizePointToLookAt();
                return;
            }

            snakeAIModule.snakeRefsCore.snakeModule.Move(pointToLookAt);
        }

        public void Exit()
        {
            // Cancelling both timers keeps their closures from running after this state has been
            // left.
            Timer.Cancel(timer);
            Timer.Cancel(collectEnergyTimer);
        }
    }
}
