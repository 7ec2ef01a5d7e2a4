using BRAVANIA.Equipment.Capabilities;

namespace BRAVANIA.Flow.Actions;

/// <summary>
/// 真空泵 Action 集合（启停两步）。
/// 调用方式（flow 端）：注入 <c>IVacPumpActions vacPump</c>，
/// <c>await vacPump.Start(ctx, ct)</c> / <c>await vacPump.Stop(ctx, ct)</c>。
/// </summary>
public interface IVacPumpActions
{
    /// <summary>真空泵启动。</summary>
    [Action("启泵")]
    ValueTask<EqpCommandResult> Start(ActionCtx ctx, CancellationToken ct);

    /// <summary>真空泵停止。</summary>
    [Action("停泵")]
    ValueTask<EqpCommandResult> Stop(ActionCtx ctx, CancellationToken ct);
}
