/*
 * A named group that holds a list of flow variables.
 */
namespace BRAVANIA.Flow.Models;

/// <summary>
/// 具名变量组。
/// </summary>
public class FlowLocalVariable
{
    public string Name { get; set; } = string.Empty;
    public List<FlowVariable> Variables { get; set; } = new();
}
