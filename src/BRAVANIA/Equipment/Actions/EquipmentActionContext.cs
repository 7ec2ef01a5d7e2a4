/*
 * Carries what a running equipment action needs: the owning equipment, its operation handle, a
 * delegate that runs a flow by ID, and an optional point-revision resolver. RunFlowAsync only
 * forwards to the supplied delegate, so how a flow runs and how its result is mapped are decided
 * by whoever builds the context.
 */
using BRAVANIA.Core.Resources;
using BRAVANIA.Equipment.Capabilities;
using BRAVANIA.Equipment.Operation;

namespace BRAVANIA.Equipment.Actions;

/// <summary>设备动作的执行上下文：所属设备、操作句柄、运行流程的入口与点位版本解析。</summary>
public sealed class EquipmentActionContext(
    ResourceRef owner,
    OperationHandle operation,
    Func<Guid, CancellationToken, ValueTask<EqpCommandResult>> runFlow,
    Func<Guid, Guid>? pointRevision)
{
    public ResourceRef Owner { get; } = owner;
    public OperationHandle Operation { get; } = operation;

    /// <summary>点位 ID 到冻结版本的解析；独立运行时为 null。</summary>
    public Func<Guid, Guid>? PointRevision { get; } = pointRevision;

    /// <summary>运行指定 ID 的流程并返回映射后的命令结果。</summary>
    public ValueTask<EqpCommandResult> RunFlowAsync(Guid flowId, CancellationToken ct) => runFlow(flowId, ct);
}
