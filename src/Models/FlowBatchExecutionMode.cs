namespace BRAVANIA.Flow.Models;

/// <summary>
/// Flow 批量运行执行模式。
/// </summary>
public enum FlowBatchExecutionMode
{
    /// <summary>
    /// 串行执行多个 Flow。
    /// </summary>
    Sequential,

    /// <summary>
    /// 并行执行多个 Flow。
    /// </summary>
    Parallel
}
