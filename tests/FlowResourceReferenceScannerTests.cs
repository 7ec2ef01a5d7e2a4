/*
 * Checks the scanner that finds resource references in node parameters, rewrites them, and reports
 * those a catalog lacks. CreateFlow gives one node a reference in each shape the scanner reads: a
 * ResourceValue, a parsed JSON object in $kind form, that JSON as a string inside a JObject and
 * inside JSON array text, a binding item in a list, an Auto reference and an empty one.
 */
using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Abstractions;
using BRAVANIA.Flow.Abstractions.Values;
using BRAVANIA.Flow.Models;
using BRAVANIA.Flow.Services;
using Newtonsoft.Json.Linq;

namespace Flow.Tests;

public class FlowResourceReferenceScannerTests
{
    private static readonly ResourceRef Speed = new(ResourceKind.GlobalVariable, Guid.NewGuid());
    private static readonly ResourceRef Door = new(ResourceKind.Variable, Guid.NewGuid());
    private static readonly ResourceRef Counter = new(ResourceKind.FlowVariable, Guid.NewGuid());
    private static readonly ResourceRef Auto = new(ResourceKind.Auto, Guid.NewGuid());

    /// <summary>
    /// Writes the $kind JSON form of a reference with its kind name and hyphenated ID.
    /// </summary>
    private static string Json(ResourceRef resource) =>
        $$"""{"$kind":"Resource","kind":"{{resource.Kind}}","id":"{{resource.Id}}"}""";

    private static (FlowDef Flow, FlowNodeData Node) CreateFlow()
    {
        var node = new FlowNodeData { NodeType = "PlcRead" };
        node.Parameters["Speed"] = ResourceValue.Of(Speed);
        node.Parameters["Json"] = JObject.Parse(Json(Door));
        node.Parameters["Nested"] = new JObject { ["Text"] = Json(Counter) };
        node.Parameters["Text"] = $"[{Json(Counter)}]";
        node.Parameters["Items"] = new List<object> { new PlcReadBindingItem { Target = ResourceValue.Of(Speed) } };
        node.Parameters["Auto"] = ResourceValue.Of(Auto);
        node.Parameters["Empty"] = ResourceValue.Empty;
        return (new FlowDef { Nodes = { node } }, node);
    }

    [Fact]
    public void ScanFindsReferencesWithTheirLocations()
    {
        var (flow, node) = CreateFlow();
        // Locations start with the node ID in N form, then the parameter path, with dots for
        // properties and [i] for list or array positions.
        var prefix = $"Nodes[{node.Id:N}].Parameters.";

        var found = new FlowResourceReferenceScanner().Scan(flow);

        // Order follows the parameter insertion order; the Empty value is skipped while Auto is
        // still reported.
        Assert.Equal(
            new[]
            {
                new FlowResourceReference(Speed, prefix + "Speed"),
                new FlowResourceReference(Door, prefix + "Json"),
                new FlowResourceReference(Counter, prefix + "Nested.Text"),
                new FlowResourceReference(Counter, prefix + "Text[0]"),
                new FlowResourceReference(Speed, prefix + "Items[0].Target"),
                new FlowResourceReference(Auto, prefix + "Auto"),
            },
            found);
    }

    [Fact]
    public void RebindRewritesReferencesButLeavesEmptyAndAutoAlone()
    {
        var (flow, node) = CreateFlow();
        var newSpeed = new ResourceRef(ResourceKind.GlobalVariable, Guid.NewGuid());
        var newCounter = new ResourceRef(ResourceKind.FlowVariable, Guid.NewGuid());
        var replacements = new Dictionary<ResourceRef, ResourceRef>
        {
            [Speed] = newSpeed,
            [Counter] = newCounter,
            [Auto] = newSpeed,
            [default] = newSpeed,
            [Door] = default,
        };

        var changed = new FlowResourceReferenceScanner().RebindResourceReferences(flow, replacements);

        // Four rewrites, Speed twice and Counter twice; the Auto entry, the default key and Door's
        // empty target change nothing.
        Assert.Equal(4, changed);
        // A reference rewritten inside a string keeps the same JSON text layout.
        Assert.Equal(Json(newCounter), (string)((JObject)node.Parameters["Nested"]!)["Text"]!);
        Assert.Equal(newSpeed, ((ResourceValue)node.Parameters["Speed"]!).Ref);
        Assert.Equal($"[{Json(newCounter)}]", node.Parameters["Text"]);
        Assert.Equal(newSpeed, ((PlcReadBindingItem)((List<object>)node.Parameters["Items"]!)[0]).Target.Ref);
        Assert.Equal(Auto, ((ResourceValue)node.Parameters["Auto"]!).Ref);
        Assert.Equal(Door.Id, (Guid)((JObject)node.Parameters["Json"]!)["id"]!);
    }

    [Fact]
    public void MissingReferencesAreListedOnceSortedWithAllTheirLocations()
    {
        var (flow, node) = CreateFlow();
        var prefix = $"Nodes[{node.Id:N}].Parameters.";

        // The catalog knows only Door, so Speed and Counter are missing and Auto isn't reported.
        var missing = new FlowResourceReferenceScanner().FindMissingExternalReferences(flow, new TestResourceCatalog(Door));

        Assert.Collection(
            missing,
            item =>
            {
                Assert.Equal(Speed, item.Resource);
                // A missing resource appears once, with every location where it occurs.
                Assert.Equal(new[] { prefix + "Speed", prefix + "Items[0].Target" }, item.Locations);
            },
            item => Assert.Equal(Counter, item.Resource));
    }
}
