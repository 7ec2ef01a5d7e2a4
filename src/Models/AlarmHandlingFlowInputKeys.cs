namespace BRAVANIA.Flow.Models;

/// <summary>
/// Callers look up the start context by this string, so changing it breaks existing lookups.
/// </summary>
public static class AlarmHandlingFlowInputKeys
{
    /// <summary>
    /// 报警优先级开始上下文，类型为 <see cref="AlarmHandlingStartContext"/>。
    /// </summary>
    public const string StartContext = "AlarmHandlingStartContext";
}
