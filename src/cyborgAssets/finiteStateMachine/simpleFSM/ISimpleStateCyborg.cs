namespace Assets.com.cyborgAssets.finiteStateMachine.simpleFSM
{
    /// <summary>
    /// A state of SimpleStateMachineCyborg: Enter when it becomes current, Execute on each update,
    /// Exit when another state takes over.
    /// </summary>
    public interface ISimpleStateCyborg
    {
        void Enter(SimpleStateMachineCyborg simpleStateMachineCyborg);
        void Execute();
        void Exit();
    }
}
