/*
 * Compares two already-resolved values under an operator and the variable type they should be
 * treated as. The result reports whether the condition holds and, when the comparison cannot be
 * made, an error message. Int, Long and Real are compared as doubles, with an absolute tolerance
 * applied only to Real. Bool and every other type allow only equality and inequality, and other
 * types are compared as converted strings.
 */
using BRAVANIA.Variable.Models;
using System;

namespace BRAVANIA.Flow.Abstractions.Values;

/// <summary>
/// 预解析值比较结果。
/// IsMatched 表示业务条件是否成立；ErrorMessage 非空表示无法比较且调用方无法按成功分支继续执行。
/// </summary>
public readonly struct ValueComparisonResult
{
    public ValueComparisonResult(bool isMatched, string? errorMessage = null)
    {
        IsMatched = isMatched;
        ErrorMessage = errorMessage;
    }

    public bool IsMatched { get; }
    public string? ErrorMessage { get; }
    /// <summary>
    /// Success depends only on the error message, so a result can be successful yet unmatched,
    /// which is the normal false outcome.
    /// </summary>
    public bool IsSuccess => ErrorMessage == null;
}

public static class ValueComparer
{
    /// <summary>
    /// 通用的双值比较引擎。
    /// 支持基于类型驱动的智能比较策略（如 Real 类型的绝对公差容忍）。
    /// </summary>
    /// <param name="left">预解析的左值。</param>
    /// <param name="right">预解析的右值。</param>
    /// <param name="op">比较操作符 (==, !=, &gt;, &lt;, &gt;=, &lt;=)。</param>
    /// <param name="type">期待参与运算的原始变量类型。</param>
    /// <param name="tolerance">浮点运算绝对公差，仅针对 Real 类型生效。</param>
    /// <returns>比较成功与否。</returns>
    public static ValueComparisonResult Compare(
        object? left,
        object? right,
        string op,
        VarType type,
        double tolerance = 0.0001)
    {
        // With a null operand only the equality operators can be true: null == null matches and
        // null != 5 matches, while ordering operators give false with no error.
        if (left == null || right == null)
        {
            return op switch
            {
                "==" or "=" => new ValueComparisonResult(left == right),
                "!=" or "<>" => new ValueComparisonResult(left != right),
                _ => new ValueComparisonResult(false)
            };
        }

       // 数值类型统一提升为 double 进行比较
        if (type == VarType.Int || type == VarType.Long || type == VarType.Real)
        {
            return CompareNumbers(left, right, op, type, tolerance);
        }

       // 布尔类型
        if (type == VarType.Bool)
        {
            if (op != "==" && op != "=" && op != "!=" && op != "<>")
            {
                return new ValueComparisonResult(false, "布尔变量仅支持 = 和 != 比较");
            }

            var l = (bool)VariableValueConverter.ConvertValue(type, left)!;
            var r = (bool)VariableValueConverter.ConvertValue(type, right)!;

            return op is "==" or "="
                ? new ValueComparisonResult(l == r)
                : new ValueComparisonResult(l != r);
        }

       // 字符串类型 (默认回退)
        if (op != "==" && op != "=" && op != "!=" && op != "<>")
        {
            // Any type that is not numeric or Bool falls through to text comparison, which is
            // ordinal and case-sensitive.
            return new ValueComparisonResult(false, "字符串仅支持 = 和 != 比较");
        }

        // A conversion that yields null compares as an empty string.
        var leftStr = VariableValueConverter.ConvertValue(VarType.String, left)?.ToString() ?? string.Empty;
        var rightStr = VariableValueConverter.ConvertValue(VarType.String, right)?.ToString() ?? string.Empty;

        return op is "==" or "="
            ? new ValueComparisonResult(leftStr == rightStr)
            : new ValueComparisonResult(leftStr != rightStr);
    }

    private static ValueComparisonResult CompareNumbers(object left, object right, string op, VarType type, double tolerance)
    {
        var l = ToDouble(left, type);
        var r = ToDouble(right, type);
        // The tolerance applies only to Real, and negative tolerances count as zero; for example,
        // Real 1.00005 == 1.0 matches with the default 0.0001, while Int values need an exact
        // match.
        var margin = type == VarType.Real ? Math.Max(tolerance, 0d) : 0d;

        // Ordering operators ignore the margin, so for Real 1.00005 and 1.0 both == and > are
        // true; an unknown operator gives false with no error.
        return op switch
        {
            "==" or "=" => new ValueComparisonResult(Math.Abs(l - r) <= margin),
                "!=" or "<>" => new ValueComparisonResult(Math.Abs(l - r) > margin),
                ">" => new ValueComparisonResult(l > r),
                "<" => new ValueComparisonResult(l < r),
                ">=" => new ValueComparisonResult(l >= r),
                "<=" => new ValueComparisonResult(l <= r),
                _ => new ValueComparisonResult(false)
            };
    }

    /// <summary>
    /// Non-numeric types map to 0, but CompareNumbers is reached only for Int, Long and Real.
    /// </summary>
    private static double ToDouble(object value, VarType type) => type switch
    {
       VarType.Int => (int)VariableValueConverter.ConvertValue(type, value)!,
            VarType.Long => (long)VariableValueConverter.ConvertValue(type, value)!,
            VarType.Real => (double)VariableValueConverter.ConvertValue(type, value)!,
            _ => 0d
    };
}
