namespace BRAVANIA.Variable.Models;

/// <summary>按路径查到的变量定义。</summary>
public sealed record VariableDef(VarType Type);
