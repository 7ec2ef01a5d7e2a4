namespace BRAVANIA.Flow.Models;

/// <summary>
/// Flow 工作流运行状态。
/// </summary>
public enum FlowWorkflowStatus
{
    /// <summary>
    /// 已停止。
    /// </summary>
    Stopped,

    /// <summary>
    /// 运行中。
    /// </summary>
    Running,

    /// <summary>
    /// 已暂停。
    /// </summary>
    Paused
}
