namespace BRAVANIA.Variable.Models;

/// <summary>变量类型；Double 与 Real、String 与 Str 为同一值的两个名称。</summary>
public enum VarType
{
    Bool,
    Int,
    Long,
    Real,
    Str,
    Double = Real,
    String = Str
}
