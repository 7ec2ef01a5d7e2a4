using BRAVANIA.Equipment.Capabilities;

namespace BRAVANIA.Flow.Actions;

/// <summary>
/// 基板Transfer六阶段 Action 集合（出/进站 + 复位）。
/// </summary>
public interface ITransferStationActions
{
    /// <summary>出站准备（E001）。</summary>
    [Action("准备出站")]
    Task<EqpCommandResult> PrepareExitAsync(ActionCtx ctx, CancellationToken ct);

    /// <summary>出站（E002）。</summary>
    [Action("出站")]
    Task<EqpCommandResult> ExitAsync(ActionCtx ctx, CancellationToken ct);

    /// <summary>出站完成（E003）。</summary>
    [Action("出站完成")]
    Task<EqpCommandResult> ExitCompletedAsync(ActionCtx ctx, CancellationToken ct);

    /// <summary>进站准备（E004）。</summary>
    [Action("准备进站")]
    Task<EqpCommandResult> PrepareEnterAsync(ActionCtx ctx, CancellationToken ct);

    /// <summary>进站（E005）。</summary>
    [Action("进站")]
    Task<EqpCommandResult> EnterAsync(ActionCtx ctx, CancellationToken ct);

    /// <summary>进站完成（E006）。</summary>
    [Action("进站完成")]
    Task<EqpCommandResult> EnterCompletedAsync(ActionCtx ctx, CancellationToken ct);

    /// <summary>复位（E007）。</summary>
    [Action("复位")]
    Task<EqpCommandResult> ResetAsync(ActionCtx ctx, CancellationToken ct);
}
