/*
 * Carries expression text without evaluating it: Resolve returns Text unchanged and ignores the
 * expected type, and IsEmpty is true for whitespace-only text.
 */
using BRAVANIA.Flow.Abstractions.Metadata;
using BRAVANIA.Variable.Models;

namespace BRAVANIA.Flow.Abstractions.Values;

/// <summary>
/// 算式文本值。
/// </summary>
public sealed class ExpressionValue : ParamValue
{
    /// <summary>算式文本（支持多行）。</summary>
    public string Text { get; set; } = string.Empty;

    public override bool IsEmpty => string.IsNullOrWhiteSpace(Text);

    public override object? Resolve(IFlowContext context, VarType? expected = null) => Text;
}
