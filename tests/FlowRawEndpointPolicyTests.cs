/*
 * Checks which flows count as unsafe: a flow with an enabled raw control node, and every flow that
 * reaches it through SubFlow calls.
 */
using BRAVANIA.Flow.Models;

namespace Flow.Tests;

public class FlowRawEndpointPolicyTests
{
    /// <summary>
    /// Builds a one-node flow; FlowName is only set when a callee is given.
    /// </summary>
    private static FlowDef Flow(string name, string nodeType, string? flowName = null, bool enabled = true)
    {
        var node = new FlowNodeData { NodeType = nodeType, IsEnabled = enabled };
        if (flowName != null)
            node.Parameters["FlowName"] = flowName;
        return new FlowDef { Name = name, Nodes = { node } };
    }

    [Fact]
    public void RawControlMarksItsFlowAndEveryCallerUpTheChain()
    {
        // The callee name " middle " still finds Middle, so names are matched after trimming and
        // regardless of case, as is the lowercase node type setdo.
        var top = Flow("Top", "SubFlow", " middle ");
        var middle = Flow("Middle", "SubFlow", "Raw");
        var raw = Flow("Raw", "setdo");
        // A disabled WaitDI node doesn't mark its flow, and LoopA and LoopB calling each other
        // with no raw node stay unmarked.
        var disabled = Flow("Disabled", "WaitDI", enabled: false);
        var loopA = Flow("LoopA", "SubFlow", "LoopB");
        var loopB = Flow("LoopB", "SubFlow", "LoopA");
        var project = new FlowProject
        {
            DeviceFlows = { top, disabled, loopA },
            Stations = { new FlowStation { Flows = { middle, raw, loopB } } }
        };

        var unsafeIds = FlowRawEndpointPolicy.FindUnsafeFlowIds(project);

        Assert.Equal(new[] { top.Id, middle.Id, raw.Id }.OrderBy(id => id), unsafeIds.OrderBy(id => id));
    }
}
