/*
 * Holds the context of the node now running as ambient state that follows async calls, so code
 * deep in a node can read it without being passed it.
 */
using BRAVANIA.Flow.Abstractions;

namespace BRAVANIA.Flow.Actions;

/// <summary>
/// 提供"当前正在执行的节点"对应的 IFlowContext。
/// Push(context) 设置、Dispose 恢复；用 AsyncLocal 保证异步执行链里取值正确。
/// </summary>
public static class ActionExecutionScope
{
    private static readonly System.Threading.AsyncLocal<IFlowContext?> Parent = new();

    /// <summary>当前节点的执行上下文；未设置时为 null。</summary>
    public static IFlowContext? Current => Parent.Value;

    public static IDisposable Push(IFlowContext context)
    {
        // The previous value is saved so that nested pushes go back to the outer node's context on
        // dispose, not to null.
        var prior = Parent.Value;
        Parent.Value = context;
        return new Pop(prior);
    }

    private sealed class Pop(IFlowContext? prior) : IDisposable
    {
        public void Dispose() => Parent.Value = prior;
    }
}
