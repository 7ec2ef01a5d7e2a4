/*
 * Wraps flow node execution data and debugger breakpoint hits as BRAVANIAEventBase events, each
 * holding its payload in a read-only property set by the constructor.
 */
using BRAVANIA.Core.Events;
using BRAVANIA.Flow.Debugging;

namespace BRAVANIA.Flow.Events;

/// <summary>
/// FlowEngine 노드 실행 이벤트 (Core.Events 래핑)
/// </summary>
public sealed class FlowNodeExecutingEvent : BRAVANIAEventBase
{
    public FlowNodeExecutingEvent(Models.FlowNodeEventArgs node) => Node = node;
    public Models.FlowNodeEventArgs Node { get; }
}

public sealed class FlowDebuggerBreakpointHitEvent : BRAVANIAEventBase
{
    public FlowDebuggerBreakpointHitEvent(BreakpointHitEventArgs args) => Args = args;
    public BreakpointHitEventArgs Args { get; }
}
