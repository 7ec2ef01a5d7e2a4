namespace BRAVANIA.Flow.Models;

/// <summary>
/// 节点连线。
/// </summary>
public class FlowConnection
{
}
