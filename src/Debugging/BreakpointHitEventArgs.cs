/*
 * Immutable event data naming the node id, node name and flow of a debug stop, and whether it was
 * a step stop.
 */
namespace BRAVANIA.Flow.Debugging;

public sealed class BreakpointHitEventArgs(Guid nodeId, string flowName, string nodeName, bool isStepStop) : EventArgs
{
    public Guid NodeId { get; } = nodeId;
    public string FlowName { get; } = flowName;
    public string NodeName { get; } = nodeName;
    public bool IsStepStop { get; } = isStepStop;
}
