namespace BRAVANIA.Flow.Models;

/// <summary>
/// The key string differs from the type name AutoFlowStartContext; keep both as they are.
/// </summary>
public static class ProductionFlowInputKeys
{
    /// <summary>
    /// 自动生产开始上下文，类型为 <see cref="AutoFlowStartContext"/>。
    /// </summary>
    public const string StartContext = "ProductionStartContext";
}
