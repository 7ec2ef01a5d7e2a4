using BRAVANIA.Equipment.Capabilities;

namespace BRAVANIA.Flow.Actions;

/// <summary>
/// MFC（Mass Flow Controller，气体质量流量计）Action 集合。
/// </summary>
public interface IMfcActions
{
    /// <summary>关闭全部通道。</summary>
    [Action("关闭全部通道")]
    ValueTask<EqpCommandResult> CloseAll(ActionCtx ctx, CancellationToken ct);
}
