namespace BRAVANIA.Process.Models;

/// <summary>制程启动时冻结的绑定快照（点位 ID → 版本 ID）。</summary>
public sealed record ProcessBinding(IReadOnlyDictionary<Guid, Guid> PointRevisionSnapshot);
