using BRAVANIA.Equipment.Capabilities;

namespace BRAVANIA.Flow.Actions;

/// <summary>
/// 气缸 Action 集合（伸出 / 缩回）。
/// 调用方式（flow 端）：注入 <c>ICylinderActions cylinder</c>，
/// <c>await cylinder.Extend(ctx, ct)</c> / <c>await cylinder.Retract(ctx, ct)</c>。
/// </summary>
public interface ICylinderActions
{
    /// <summary>气缸伸出。</summary>
    [Action("伸出")]
    ValueTask<EqpCommandResult> Extend(ActionCtx ctx, CancellationToken ct);

    /// <summary>气缸缩回。</summary>
    [Action("缩回")]
    ValueTask<EqpCommandResult> Retract(ActionCtx ctx, CancellationToken ct);
}
