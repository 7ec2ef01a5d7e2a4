using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Abstractions.Values;
using BRAVANIA.Flow.Models;
using BRAVANIA.Flow.Serialization;
using BRAVANIA.Flow.Services;
using Newtonsoft.Json;

// A station flow that drives a raw digital output, and a device flow that calls it by name.
var clampOutput = new ResourceRef(ResourceKind.Variable, Guid.NewGuid());
var setDo = new FlowNodeData { Name = "Open clamp", NodeType = "SetDO" };
setDo.Parameters["Output"] = ResourceValue.Of(clampOutput);
setDo.Parameters["Value"] = LiteralValue.OfBool(true);
var subFlow = new FlowNodeData { Name = "Call clamp", NodeType = "SubFlow" };
subFlow.Parameters["FlowName"] = "Clamp";

var project = new FlowProject
{
    Name = "Example",
    DeviceFlows = { new FlowDef { Name = "Main", Nodes = { subFlow } } },
    Stations = { new FlowStation { Name = "StnA", Flows = { new FlowDef { Name = "Clamp", Nodes = { setDo } } } } }
};

// Save and load it as a project file: parameter values keep their $kind form in the JSON and are
// restored to ParamValues after loading.
var json = JsonConvert.SerializeObject(project, Formatting.Indented, new ParamValueJsonConverter());
var loaded = JsonConvert.DeserializeObject<FlowProject>(json)!;
foreach (var node in loaded.AllFlows.SelectMany(flow => flow.Nodes))
    NodeParameterBinder.NormalizeDictionary(node.Parameters!);

Console.WriteLine($"Project '{loaded.Name}' read back from {json.Length} characters of JSON.");
Console.WriteLine($"SetDO output: {clampOutput}");

var unsafeIds = FlowRawEndpointPolicy.FindUnsafeFlowIds(loaded);
foreach (var flow in loaded.AllFlows.Where(flow => unsafeIds.Contains(flow.Id)))
    Console.WriteLine($"Unsafe flow: {flow.Name}");

var scanner = new FlowResourceReferenceScanner();
foreach (var flow in loaded.AllFlows)
{
    foreach (var reference in scanner.Scan(flow))
        Console.WriteLine($"Reference in {flow.Name}: {reference.Resource} at {reference.Location}");
}
