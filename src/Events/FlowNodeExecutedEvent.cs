/*
 * Flow engine event types, each deriving from BRAVANIAEventBase and wrapping a single payload
 * object. The constructor takes that payload and a get-only property exposes it, so a publisher
 * builds the payload first and every subscriber reads the same instance.
 */
using BRAVANIA.Core.Events;
using BRAVANIA.Flow.Abstractions;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Events;

public sealed class FlowNodeExecutedEvent : BRAVANIAEventBase
{
    public FlowNodeExecutedEvent(FlowNodeEventArgs node)
    {
        Node = node;
    }

    public FlowNodeEventArgs Node { get; }
}

public sealed class FlowNodeProgressChangedEvent : BRAVANIAEventBase
{
    public FlowNodeProgressChangedEvent(FlowNodeProgressArgs progress)
    {
        Progress = progress;
    }

    public FlowNodeProgressArgs Progress { get; }
}

/// <summary>
/// Failure data travels as a FlowNodeFailureDetail rather than the FlowNodeEventArgs used by the
/// executed event.
/// </summary>
public sealed class FlowNodeFailedEvent : BRAVANIAEventBase
{
    public FlowNodeFailedEvent(FlowNodeFailureDetail failure)
    {
        Failure = failure;
    }

    public FlowNodeFailureDetail Failure { get; }
}

public sealed class FlowCycleRestartingEvent : BRAVANIAEventBase
{
    public FlowCycleRestartingEvent(FlowCycleRestartEventArgs cycle)
    {
        Cycle = cycle;
    }

    public FlowCycleRestartEventArgs Cycle { get; }
}

/// <summary>
/// Carries only the new FlowEngineState; the event holds no earlier state for comparison.
/// </summary>
public sealed class FlowEngineStateChangedEvent : BRAVANIAEventBase
{
    public FlowEngineStateChangedEvent(FlowEngineState state)
    {
        State = state;
    }

    public FlowEngineState State { get; }
}

public sealed class FlowProjectChangedEvent : BRAVANIAEventBase
{
    public FlowProjectChangedEvent(FlowProject project)
    {
        Project = project;
    }

    public FlowProject Project { get; }
}

/// <summary>
/// 流程请求执行事件。
/// </summary>
public sealed class FlowRunStartingEvent : BRAVANIAEventBase
{
    /// <summary>
    /// The request is stored as given, with no null check.
    /// </summary>
    public FlowRunStartingEvent(FlowRunRequest request)
    {
        Request = request;
    }

    public FlowRunRequest Request { get; }
}
