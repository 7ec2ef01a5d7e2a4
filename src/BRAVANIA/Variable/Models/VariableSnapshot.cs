namespace BRAVANIA.Variable.Models;

/// <summary>按 ID 查到的变量快照。</summary>
public sealed record VariableSnapshot(string Path);
