/*
 * Software-level activation contract. ApplyAsync and LoadActiveProjectAsync return apply results,
 * and Readiness holds the current readiness. ReadinessChanged signals when readiness changes, and
 * VerifyActiveProjectAsync answers with a bool.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// 软件级流程激活门面。激活成功后发布不可变快照；切换保护和最小前置资源校验都由该服务执行。
/// </summary>
public interface IFlowProjectActivationService
{
    FlowProjectReadiness Readiness { get; }

    event EventHandler? ReadinessChanged;

    Task<FlowProjectApplyResult> ApplyAsync(
        FlowProject project,
        CancellationToken cancellationToken = default);

    Task<FlowProjectApplyResult> LoadActiveProjectAsync(
        CancellationToken cancellationToken = default);

    Task<bool> VerifyActiveProjectAsync(CancellationToken cancellationToken = default);
}
