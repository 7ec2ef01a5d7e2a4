/*
 * Converts a value to the exact CLR type of a variable type under the invariant culture. JSON
 * values are unwrapped first, null stays null, and format, cast or overflow failures return the
 * type's default instead of throwing.
 */
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRAVANIA.Variable.Models;

/// <summary>
/// 按变量类型转换值：结果恰为该类型的 CLR 类型（Bool bool、Int int、Long long、Real double、Str string）。
/// 无法转换时返回该类型的默认值而不抛出。
/// </summary>
public static class VariableValueConverter
{
    public static object? ConvertValue(VarType type, object? value)
    {
        // Unwraps a Json.NET JValue to its raw value, so a JSON number or string converts like the
        // CLR value it holds.
        if (value is JValue jsonValue)
        {
            value = jsonValue.Value;
        }

        // Null, including a JSON null, gives null for every type rather than the type's default.
        if (value is null)
        {
            return null;
        }

        try
        {
            // Any type other than Bool, Int, Long or Real, Str included, becomes text, and a
            // remaining JToken such as an object or array is written as compact JSON; for example,
            // Int from "42" gives 42.
            return type switch
            {
                VarType.Bool => Convert.ToBoolean(value, CultureInfo.InvariantCulture),
                VarType.Int => Convert.ToInt32(value, CultureInfo.InvariantCulture),
                VarType.Long => Convert.ToInt64(value, CultureInfo.InvariantCulture),
                VarType.Real => Convert.ToDouble(value, CultureInfo.InvariantCulture),
                _ => value is JToken token
                    ? token.ToString(Formatting.None)
                    : Convert.ToString(value, CultureInfo.InvariantCulture)
            };
        }
        catch (Exception ex) when (ex is FormatException or InvalidCastException or OverflowException)
        {
            // The filter means only format, cast and overflow failures fall back here, so Int from
            // "abc" gives 0 while other exceptions propagate; Str falls back to null.
            return type switch
            {
                VarType.Bool => false,
                VarType.Int => 0,
                VarType.Long => 0L,
                VarType.Real => 0d,
                _ => null
            };
        }
    }
}
