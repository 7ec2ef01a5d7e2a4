/*
 * Defines the flow engine contract and a static hook point for runtime-state events. IFlowSystem
 * exposes the engine state with a change event, single and batch runs, and entries for startup,
 * production, alarm handling and shutdown. All members except State, StateChanged, RunAsync,
 * RunBatchAsync and the inherited Dispose have default bodies, which either complete immediately
 * or return a failed result, so an implementer needs only those members. FlowRuntimeState keeps
 * process-wide settable hooks so that one reset reaches both local event handles and a publisher.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Abstractions;

public interface IFlowSystem : IDisposable
{
    /// <summary>
    /// Current engine state; StateChanged passes the new value to its subscribers.
    /// </summary>
    FlowEngineState State { get; }
    event Action<FlowEngineState>? StateChanged;

    Task<FlowResult> RunAsync(FlowRunRequest request, CancellationToken ct = default);
    /// <summary>
    /// Takes the same FlowRunRequest as RunAsync but returns a FlowBatchResult.
    /// </summary>
    Task<FlowBatchResult> RunBatchAsync(FlowRunRequest request, CancellationToken ct = default);
    /// <summary>
    /// Pause, Resume and Stop default to already completed tasks, and RequestAbort to a no-op, so
    /// an implementation that does not override them ignores these calls.
    /// </summary>
    Task PauseAsync() => Task.CompletedTask;
    Task ResumeAsync() => Task.CompletedTask;
    Task StopAsync() => Task.CompletedTask;
    void RequestAbort() { }

    /// <summary>
    /// 在已封口的 Process FlowContext 上执行嵌套流程。
    /// 必须传入调用方的执行上下文（FlowNodeExecutionContext.FlowContext），
    /// 不可用 new FlowContext() 创建新实例。
    /// </summary>
    Task<FlowResult> ExecuteNestedAsync(
        Guid flowId,
        IFlowContext parentContext,
        IReadOnlyDictionary<string, object?>? inputs = null,
        CancellationToken ct = default) =>
        Task.FromResult(new FlowResult { Success = false, Error = "NotSupported: ExecuteNestedAsync" });

    /// <summary>Software interface entry: startup.</summary>
    Task<FlowBatchResult> RunSoftwareStartupAsync(SoftwareStartupStartContext context, CancellationToken ct = default) =>
        Task.FromResult(new FlowBatchResult { Success = false, Error = "NotSupported" });

    /// <summary>Software interface entry: production start.</summary>
    Task<FlowBatchResult> StartProductionAsync(ProductionStartContext context, CancellationToken ct = default) =>
        Task.FromResult(new FlowBatchResult { Success = false, Error = "NotSupported" });

    // ---- FlowProgram interface: alarm (runs concurrently with production Running/Paused) ----

    /// <summary>FlowProgram.Software.AlarmHandling : startup/shutdown/idle.</summary>
    Task<FlowBatchResult> StartAlarmHandlingAsync(AlarmHandlingStartContext context, CancellationToken ct = default) =>
        Task.FromResult(new FlowBatchResult { Success = false, Error = "NotSupported" });

    /// <summary>Software interface entry: shutdown.</summary>
    Task<FlowBatchResult> RunSoftwareShutdownAsync(SoftwareShutdownStartContext context, CancellationToken ct = default) =>
        Task.FromResult(new FlowBatchResult { Success = false, Error = "NotSupported" });

    /// <summary>FlowProgram.Software.Production.ManualHandling.Abort</summary>
    Task AbortProductionAsync(CancellationToken ct = default) => Task.CompletedTask;

    /// <summary>FlowProgram.Software.Production.ManualHandling.Reset</summary>
    Task<FlowBatchResult> ResetProductionAsync(CancellationToken ct = default) =>
        Task.FromResult(new FlowBatchResult { Success = false });

    /// <summary>FlowProgram.Software.InterfaceEntry.ProductionStop</summary>
    Task StopProductionAsync(CancellationToken ct = default) => Task.CompletedTask;

    /// <summary>FlowProgram.Software.InterfaceEntry.ProductionPause</summary>
    Task PauseProductionAsync(CancellationToken ct = default) => Task.CompletedTask;

    /// <summary>FlowProgram.Software.InterfaceEntry.ProductionResume</summary>
    Task ResumeProductionAsync(CancellationToken ct = default) => Task.CompletedTask;
}

/// <summary>
/// Static, so its hooks are shared across the whole process; both stay null until something assigns
/// them.
/// </summary>
public static class FlowRuntimeState
{
    public static IFlowRuntimeStatePublisher? Publisher { get; set; }

    /// <summary>
    /// A delegate, not an event, so assigning it replaces any handler set before.
    /// </summary>
    public static Action? ResetEventHandles { get; set; }

    /// <summary>
    /// Invokes the handle reset first, then clears the publisher's events; either one is skipped
    /// when null.
    /// </summary>
    public static void ResetEvents()
    {
        ResetEventHandles?.Invoke();
        Publisher?.ClearEvents();
    }
}
