namespace BRAVANIA.Flow.Models;

/// <summary>
/// Flow 项目与设备绑定的启动就绪状态。
/// </summary>
public sealed record FlowProjectReadiness(
    bool IsReady,
    string? Reason,
    ActiveFlowProject? ActiveProject);

/// <summary>
/// Foundation 向 Flow 应用项目绑定的结果。
/// </summary>
public sealed record FlowProjectApplyResult(
    bool Success,
    string? Message,
    ActiveFlowProject? ActiveProject);
