namespace BRAVANIA.Flow.Models;

/// <summary>
/// 工艺 Step 标准 6 阶段 Action 槽位（另含复位）。
/// 与 <see cref="StationActionProfile"/> 配合使用。
/// </summary>
public enum StationActionKey
{
    /// <summary>出站准备动作（E001）。</summary>
    PrepareExit,

    /// <summary>出站动作（E002）。</summary>
    Exit,

    /// <summary>出站完成（E003）。</summary>
    ExitCompleted,

    /// <summary>进站准备动作（E004）。</summary>
    PrepareEnter,

    /// <summary>进站动作（E005）。</summary>
    Enter,

    /// <summary>进站完成（E006）。</summary>
    EnterCompleted,

    /// <summary>复位动作（E007）。</summary>
    Reset
}
