namespace BRAVANIA.Flow.Models;

/// <summary>
/// Flow 调试运行模式。
/// </summary>
public enum FlowRunMode
{
    /// <summary>
    /// 普通运行。
    /// </summary>
    Normal,

    /// <summary>
    /// 从指定节点开始运行。
    /// </summary>
    FromNode,

    /// <summary>
    /// 仅运行指定节点。
    /// </summary>
    SingleNode,

    /// <summary>
    /// 单步执行。
    /// </summary>
    Step
}
