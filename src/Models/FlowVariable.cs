/*
 * Persisted flow variable whose type name defaults to "string".
 */
namespace BRAVANIA.Flow.Models;

/// <summary>
/// 流程变量；DataType 为 "string"、"int"、"bool" 等类型名。
/// </summary>
public class FlowVariable
{
    /// <summary>
    /// Starts as Guid.Empty, unlike a node's ID, so a new variable has no identity until one is
    /// assigned.
    /// </summary>
    public Guid Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public string DataType { get; set; } = "string";
    public object? Value { get; set; }
    public string? Description { get; set; }
}
