namespace BRAVANIA.Flow.Models;

/// <summary>
/// Callers read the startup start context under this exact string.
/// </summary>
public static class SoftwareStartupFlowInputKeys
{
    /// <summary>
    /// 软件开机开始上下文，类型为 <see cref="SoftwareStartupStartContext"/>。
    /// </summary>
    public const string StartContext = "SoftwareStartupStartContext";
}
