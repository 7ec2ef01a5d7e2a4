using BRAVANIA.Equipment.Capabilities;

namespace BRAVANIA.Flow.Actions;

/// <summary>
/// 阀体 Action 集合（开阀 / 关阀）。
/// 调用方式（flow 端）：注入 <c>IProcessValveActions valve</c>，
/// <c>await valve.Open(ctx, ct)</c> / <c>await valve.Close(ctx, ct)</c>。
/// </summary>
public interface IProcessValveActions
{
    /// <summary>开阀命令。</summary>
    [Action("开阀")]
    ValueTask<EqpCommandResult> Open(ActionCtx ctx, CancellationToken ct);

    /// <summary>关阀命令。</summary>
    [Action("关阀")]
    ValueTask<EqpCommandResult> Close(ActionCtx ctx, CancellationToken ct);
}
