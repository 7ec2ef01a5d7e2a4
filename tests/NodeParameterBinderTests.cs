/*
 * Tests that NodeParameterBinder copies a node's public properties into a FlowNodeData parameter
 * dictionary and back. A single hand-built descriptor lists four BindNode properties, and the
 * catalog wraps it so the binder can look the node up. The round-trip test chains save, JSON
 * serialization with ParamValueJsonConverter, normalization and load. The other two tests cover
 * saving against an empty catalog and loading from raw, loosely typed values.
 */
using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Abstractions;
using BRAVANIA.Flow.Abstractions.Metadata;
using BRAVANIA.Flow.Abstractions.Values;
using BRAVANIA.Flow.Models;
using BRAVANIA.Flow.Serialization;
using Newtonsoft.Json;

namespace Flow.Tests;

public class NodeParameterBinderTests
{
    [FlowNode("Test.Bind", FlowNodeGroup.Hardware, "绑定")]
    private sealed class BindNode : FlowNodeBase
    {
        public ParamValue? Target { get; set; } = ParamValue.None;
        public FlowNodeShape Shape { get; set; }
        public int Count { get; set; }
        public List<string> Tags { get; set; } = new();

        public override Task<FlowNodeResult> ExecuteAsync(IFlowContext context, CancellationToken ct = default) =>
            Task.FromResult(Success());
    }

    /// <summary>
    /// Built by reflection from the four names. A name with no matching property yields a null
    /// PropertyInfo, which fails at property.Name and breaks the class's static initialization.
    /// </summary>
    private static readonly NodeDescriptor Descriptor = new()
    {
        NodeType = "Test.Bind",
        ClrType = typeof(BindNode),
        Parameters = new[] { "Target", "Shape", "Count", "Tags" }
            .Select(name => typeof(BindNode).GetProperty(name)!)
            .Select(property => new ParamDescriptor { NodeType = "Test.Bind", Name = property.Name, ClrType = property.PropertyType, Property = property })
            .ToArray()
    };

    private static readonly TestMetadataCatalog Catalog = new(Descriptor);

    [Fact]
    public void SavedParametersComeBackThroughJson()
    {
        var target = new ResourceRef(ResourceKind.GlobalVariable, Guid.NewGuid());
        var node = new BindNode { Target = ResourceValue.Of(target), Shape = FlowNodeShape.Decision, Count = 4, Tags = new() { "a", "b" } };
        var data = new FlowNodeData { NodeType = node.NodeType };
        // "Stale" has no descriptor, and the assertion expects it to be absent after the round
        // trip.
        data.Parameters["Stale"] = 1;

        NodeParameterBinder.SaveToData(node, data, Catalog);
        var json = JsonConvert.SerializeObject(data, new ParamValueJsonConverter());
        var read = JsonConvert.DeserializeObject<FlowNodeData>(json)!;
        // After plain deserialization the values are untyped JSON data. The test expects Target to
        // be a ResourceValue in the dictionary once this step runs, which is the form LoadFromData
        // then reads.
        NodeParameterBinder.NormalizeDictionary(read.Parameters!, Descriptor);
        var loaded = new BindNode();
        NodeParameterBinder.LoadFromData(loaded, read, Catalog);

        Assert.False(read.Parameters.ContainsKey("Stale"));
        Assert.IsType<ResourceValue>(read.Parameters["Target"]);
        Assert.Equal(target, Assert.IsType<ResourceValue>(loaded.Target).Ref);
        Assert.Equal(FlowNodeShape.Decision, loaded.Shape);
        Assert.Equal(4, loaded.Count);
        Assert.Equal(new[] { "a", "b" }, loaded.Tags);
    }

    [Fact]
    public void SaveKeepsStoredParametersOfAnUnregisteredNodeType()
    {
        var data = new FlowNodeData { NodeType = "Plugin.Missing" };
        data.Parameters["Count"] = 7;

        // The empty catalog has no descriptor for the node. Saving is expected to leave the stored
        // Count of 7 alone rather than overwrite it with the fresh node's 0.
        NodeParameterBinder.SaveToData(new BindNode(), data, new TestMetadataCatalog());

        Assert.Equal(7, data.Parameters["Count"]);
    }

    [Fact]
    public void LoadSkipsUnknownKeysKeepsValueTypesOnNullAndSplitsTextLists()
    {
        var node = new BindNode { Count = 5 };
        var data = new FlowNodeData { NodeType = "Test.Bind" };
        data.Parameters["Ghost"] = 1;
        // A null for the value-type Count is expected to leave 5 in place, while the null for the
        // nullable Target clears it.
        data.Parameters["Count"] = null;
        data.Parameters["Target"] = null;
        // The lowercase "subflow" is expected to bind to FlowNodeShape.SubFlow.
        data.Parameters["Shape"] = "subflow";
        // The text mixes commas, semicolons and a pipe, with spaces and empty entries. The
        // expected list is "a", "b", "c", trimmed and with empties dropped.
        data.Parameters["Tags"] = " a, b;;c|";

        NodeParameterBinder.LoadFromData(node, data, Catalog);

        Assert.Equal(5, node.Count);
        Assert.Null(node.Target);
        Assert.Equal(FlowNodeShape.SubFlow, node.Shape);
        Assert.Equal(new[] { "a", "b", "c" }, node.Tags);
    }
}
