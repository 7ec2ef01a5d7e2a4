namespace BRAVANIA.Flow.Models;

/// <summary>
/// Callers read the shutdown start context under this exact string.
/// </summary>
public static class SoftwareShutdownFlowInputKeys
{
    /// <summary>
    /// 软件关机开始上下文，类型为 <see cref="SoftwareShutdownStartContext"/>。
    /// </summary>
    public const string StartContext = "SoftwareShutdownStartContext";
}
