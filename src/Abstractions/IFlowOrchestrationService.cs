/*
 * Declares the host-level lifecycle entry points. Software startup and shutdown, production start
 * and alarm handling each take their own context type and return a FlowBatchResult. Abort, stop,
 * pause and resume return a plain Task. Marked obsolete in favour of IFlowSystem.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// 流程编排门面。宿主只能依赖当前合约，不引用流程设计器内部实现。
/// </summary>
[Obsolete("请使用 IFlowSystem")]
public interface IFlowOrchestrationService
{
    /// <summary>执行软件启动流程（交互与并发控制由页面协调）。</summary>
    Task<FlowBatchResult> RunSoftwareStartupAsync(SoftwareStartupStartContext context, CancellationToken cancellationToken = default);

    Task<FlowBatchResult> StartProductionAsync(ProductionStartContext context, CancellationToken cancellationToken = default);

    Task<FlowBatchResult> StartAlarmHandlingAsync(AlarmHandlingStartContext context, CancellationToken cancellationToken = default);

    Task<FlowBatchResult> RunSoftwareShutdownAsync(SoftwareShutdownStartContext context, CancellationToken cancellationToken = default);

    Task AbortProductionAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Reset is the only production control here that returns a batch result; it takes no context.
    /// </summary>
    Task<FlowBatchResult> ResetProductionAsync(CancellationToken cancellationToken = default);

    Task StopProductionAsync(CancellationToken cancellationToken = default);

    Task PauseProductionAsync(CancellationToken cancellationToken = default);

    Task ResumeProductionAsync(CancellationToken cancellationToken = default);
}
