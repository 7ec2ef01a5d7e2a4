/*
 * Tests ValueComparer.Compare, which takes two loosely typed operands, an operator string and a
 * VarType. It returns whether the comparison succeeded, whether it matched, and an error message.
 * The theory rows mix strings, ints, longs, doubles and bools to show operands being read as the
 * given type before comparing.
 */
using BRAVANIA.Flow.Abstractions.Values;
using BRAVANIA.Variable.Models;

namespace Flow.Tests;

public class ValueComparerTests
{
    [Theory]
    [InlineData(1.0, 1.00005, "==", VarType.Real, true)]
    [InlineData("2.5", 10, "<", VarType.Double, true)]
    [InlineData("10", 10L, "=", VarType.Int, true)]
    [InlineData(3L, 3.5, ">=", VarType.Long, false)]
    [InlineData("true", true, "==", VarType.Bool, true)]
    [InlineData("a", "b", "<>", VarType.String, true)]
    [InlineData(null, null, "==", VarType.Int, true)]
    [InlineData(null, 1, ">", VarType.Int, false)]
    public void CompareMatchesByType(object? left, object? right, string op, VarType type, bool matched)
    {
        var result = ValueComparer.Compare(left, right, op, type);

        Assert.True(result.IsSuccess);
        Assert.Equal(matched, result.IsMatched);
    }

    [Theory]
    [InlineData(VarType.Bool, "布尔变量仅支持 = 和 != 比较")]
    [InlineData(VarType.Str, "字符串仅支持 = 和 != 比较")]
    public void OrderingBoolsOrStringsIsAnError(VarType type, string error)
    {
        // Ordering Bool or Str operands fails. The result does not match, and each row checks its
        // own error text.
        var result = ValueComparer.Compare("a", "b", ">", type);

        Assert.False(result.IsMatched);
        Assert.Equal(error, result.ErrorMessage);
    }
}
