/*
 * Declares the chamber actions a flow can await; each returns an equipment command result as a
 * Task, unlike the pump, valve, cylinder and MFC sets, which use ValueTask.
 */
using BRAVANIA.Equipment.Capabilities;

namespace BRAVANIA.Flow.Actions;

/// <summary>
/// 腔体控制 Flow Action 接口。
/// 公开 9 个 Action：开/闭腔 / 抽真空 / 破空 / 吹扫 / 安全关断 / 检漏 / 开关冷却。
/// 本接口只承载"动作"语义。
/// </summary>
public interface IVacChamberActions
{
    [Action("开腔")]
    Task<EqpCommandResult> OpenChamber(ActionCtx ctx, CancellationToken ct);

    [Action("闭腔")]
    Task<EqpCommandResult> CloseChamber(ActionCtx ctx, CancellationToken ct);

    /// <summary>
    /// Only evacuate, vent, purge and leak check take an argument object, passed between the
    /// context and the cancellation token.
    /// </summary>
    [Action("抽真空")]
    Task<EqpCommandResult> EvacuateChamber(ActionCtx ctx, EvacuateArgs args, CancellationToken ct);

    [Action("破空")]
    Task<EqpCommandResult> VentChamber(ActionCtx ctx, VentArgs args, CancellationToken ct);

    [Action("吹扫")]
    Task<EqpCommandResult> PurgeChamber(ActionCtx ctx, PurgeArgs args, CancellationToken ct);

    [Action("安全关断")]
    Task<EqpCommandResult> SafeShutdown(ActionCtx ctx, CancellationToken ct);

    [Action("检漏")]
    Task<EqpCommandResult> LeakCheckChamber(ActionCtx ctx, LeakCheckArgs args, CancellationToken ct);

    /// <summary>
    /// Cooling is switched by two separate parameterless actions, not one action with a flag.
    /// </summary>
    [Action("开启冷却")]
    Task<EqpCommandResult> EnableCooling(ActionCtx ctx, CancellationToken ct);

    [Action("关闭冷却")]
    Task<EqpCommandResult> DisableCooling(ActionCtx ctx, CancellationToken ct);
}
