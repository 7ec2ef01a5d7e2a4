/*
 * Design-time constant whose Type records the intended VarType; the factory helpers pair each CLR
 * type with its matching VarType.
 */
using BRAVANIA.Flow.Abstractions.Metadata;
using BRAVANIA.Variable.Models;

namespace BRAVANIA.Flow.Abstractions.Values;

/// <summary>字面量值（设计期输入）。</summary>
public sealed class LiteralValue : ParamValue
{
    /// <summary>字面量值对应的变量类型。</summary>
    public VarType Type { get; set; } = VarType.Str;

    /// <summary>字面量原始值。</summary>
    public object? Value { get; set; }

    public override bool IsEmpty => Value is null;

    public override object? Resolve(IFlowContext context, VarType? expected = null)
    {
        if (Value is null) return null;

        // expected takes priority over the stored Type. For example, Type Str with Value "5"
        // resolved with expected Int asks the context converter for Int, while a null expected
        // asks for Str.
        return context.ValueConverter.ConvertValue(expected ?? Type, Value);
    }

    public static LiteralValue Of(VarType type, object? value) =>
        new() { Type = type, Value = value };

    public static LiteralValue OfBool(bool v) => new() { Type = VarType.Bool, Value = v };

    public static LiteralValue OfInt(int v) => new() { Type = VarType.Int, Value = v };

    public static LiteralValue OfLong(long v) => new() { Type = VarType.Long, Value = v };

    public static LiteralValue OfDouble(double v) => new() { Type = VarType.Double, Value = v };

    public static LiteralValue OfString(string v) => new() { Type = VarType.Str, Value = v };
}
