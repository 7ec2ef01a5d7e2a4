namespace BRAVANIA.Flow.Models;

/// <summary>
/// 系统级 Flow 槽位。
/// </summary>
public enum SystemFlowSlot
{
    /// <summary>
    /// 软件开机流程槽位。
    /// </summary>
    SoftwareStartup,

    /// <summary>
    /// 软件关机流程槽位。
    /// </summary>
    SoftwareShutdown
}
