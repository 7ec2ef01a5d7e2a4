/*
 * Checks how group text parses to a node group and how a safety policy is inferred from a node
 * type and its group.
 */
using BRAVANIA.Flow.Abstractions;
using BRAVANIA.Flow.Abstractions.Metadata;

namespace Flow.Tests;

public class FlowNodeGroupAndSafetyTests
{
    /// <summary>
    /// Parse accepts enum names regardless of case, Chinese titles and aliases such as I/O with
    /// spaces around them; unknown or blank text falls back to General.
    /// </summary>
    [Theory]
    [InlineData("motion", FlowNodeGroup.Motion)]
    [InlineData("腔体制程", FlowNodeGroup.ProcessChamber)]
    [InlineData(" I/O ", FlowNodeGroup.Hardware)]
    [InlineData("nonsense", FlowNodeGroup.General)]
    [InlineData("  ", FlowNodeGroup.General)]
    public void ParseReadsEnumNamesTitlesAndAliases(string text, FlowNodeGroup expected)
    {
        Assert.Equal(expected, FlowNodeGroupInfo.Parse(text));
    }

    [Fact]
    public void GroupTextReadsBackAsTheCanonicalTitle()
    {
        // Setting group text stores the canonical title, so English aliases read back as the
        // Chinese titles.
        var descriptor = new NodeDescriptor { Group = "motion control" };
        var registration = new FlowNodeRegistration { Group = "Vision Capture" };

        Assert.Equal("运动控制", descriptor.Group);
        Assert.Equal("视觉采集", registration.Group);
    }

    /// <summary>
    /// Motion and chamber groups require safety, as does StartProcess in Data; Hardware nodes and
    /// OpenDoor in Event are optional; SetValue in Variable and Delay in Event need none.
    /// </summary>
    [Theory]
    [InlineData("Jog", "Motion", FlowNodeSafetyPolicy.Required)]
    [InlineData("Heat", "腔体制程", FlowNodeSafetyPolicy.Required)]
    [InlineData("StartProcess", "Data", FlowNodeSafetyPolicy.Required)]
    [InlineData("SetValue", "Variable", FlowNodeSafetyPolicy.None)]
    [InlineData("ReadInput", "Hardware", FlowNodeSafetyPolicy.Optional)]
    [InlineData("OpenDoor", "Event", FlowNodeSafetyPolicy.Optional)]
    [InlineData("Delay", "Event", FlowNodeSafetyPolicy.None)]
    public void InferChoosesThePolicyFromGroupAndNodeType(string nodeType, string group, FlowNodeSafetyPolicy expected)
    {
        Assert.Equal(expected, FlowNodeSafetyPolicyInference.Infer(nodeType, group));
    }
}
