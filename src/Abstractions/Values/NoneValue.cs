/*
 * The private constructor keeps Instance the only NoneValue. It is always empty, always resolves
 * to null, and is exposed as ParamValue.None.
 */
using BRAVANIA.Variable.Models;

namespace BRAVANIA.Flow.Abstractions.Values;

/// <summary>单例的「未提供」值。</summary>
internal sealed class NoneValue : ParamValue
{
    public static readonly NoneValue Instance = new();
    private NoneValue()
    {
    }

    public override bool IsEmpty => true;

    public override object? Resolve(
        IFlowContext context,
        VarType? expected = null) => null;
}
