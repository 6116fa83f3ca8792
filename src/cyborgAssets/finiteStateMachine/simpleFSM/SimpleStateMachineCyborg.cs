using UnityEngine;

namespace Assets.com.cyborgAssets.finiteStateMachine.simpleFSM
{
    /// <summary>
    /// Holds one current state. The owner calls UpdateActiveState each frame; states switch each
    /// other through ChangeState.
    /// </summary>
    public class SimpleStateMachineCyborg : MonoBehaviour
    {
        private ISimpleStateCyborg currentState;

        /// <summary>
        /// The new state is current before its Enter runs, so an Enter that changes state again
        /// exits the right one.
        /// </summary>
        public void ChangeState(ISimpleStateCyborg newState)
        {
            if (currentState != null)
            {
                currentState.Exit();
            }

            currentState = newState;
            currentState.Enter(this);
        }

        public void UpdateActiveState()
        {
            if (currentState != null)
            {
                currentState.Execute();
            }
        }
    }
}
