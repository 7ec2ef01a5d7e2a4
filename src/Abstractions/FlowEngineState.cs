/*
 * Lists the engine lifecycle states that IFlowControl reports through State and StateChanged.
 */
namespace BRAVANIA.Flow.Abstractions
{
    public enum FlowEngineState
    {
        Idle,
        Running,
        Paused,
        Stopped,
        Error
    }
}
