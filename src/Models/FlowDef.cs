/*
 * Describes one flow: its category, Id, name, nodes, connections, groups and string-keyed local
 * variables. RuntimeStatus carries JsonIgnore, so Newtonsoft serialization leaves it out.
 */
using Newtonsoft.Json;

namespace BRAVANIA.Flow.Models;

public class FlowDef
{
    public FlowCategory Category { get; set; }
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Name { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public List<FlowNodeData> Nodes { get; set; } = new();
    public List<FlowConnection> Connections { get; set; } = new();
    public List<FlowGroupData> Groups { get; set; } = new();
    public Dictionary<string, FlowVariable> LocalVariables { get; set; } = new();

    [JsonIgnore]
    public FlowWorkflowStatus RuntimeStatus { get; set; }
}
