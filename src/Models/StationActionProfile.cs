namespace BRAVANIA.Flow.Models;

/// <summary>
/// 站点 Step 行为模板。
/// </summary>
public enum StationActionProfile
{
    /// <summary>站点最小模式。</summary>
    None,

    /// <summary>站点 Transfer 六阶段。</summary>
    TransferSixPhase,

    /// <summary>站点 Transfer 六阶段 + 复位。</summary>
    TransferSixPhaseAndReset
}
