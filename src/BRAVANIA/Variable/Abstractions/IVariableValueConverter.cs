/*
 * Declares runtime conversion of a value to a given variable type.
 */
using BRAVANIA.Variable.Models;

namespace BRAVANIA.Variable.Abstractions;

/// <summary>运行期值转换器，由引擎经 IFlowContext 提供。</summary>
public interface IVariableValueConverter
{
    object? ConvertValue(VarType type, object value);
}
