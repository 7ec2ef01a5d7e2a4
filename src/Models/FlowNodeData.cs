/*
 * Persisted node record; each new node gets a fresh random ID and starts enabled, with an empty
 * parameter map keyed by name.
 */
namespace BRAVANIA.Flow.Models;

/// <summary>
/// 流程节点持久化数据。
/// </summary>
public class FlowNodeData
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Name { get; set; } = string.Empty;
    public string NodeType { get; set; } = string.Empty;
    public bool IsEnabled { get; set; } = true;
    public Dictionary<string, object?> Parameters { get; set; } = new();
}
