using BRAVANIA.Flow.Abstractions.Metadata;
using BRAVANIA.Variable.Abstractions;
using BRAVANIA.Variable.Models;

namespace BRAVANIA.Flow.Abstractions.Values;

/// <summary>
/// 节点参数运行期/设计期值基类。
/// </summary>
public abstract class ParamValue
{
    /// <summary>
    /// 运行期求值。<paramref name="expected"/> 用于转换目标类型；为 null 时按自身 <see cref="LiteralValue.Type"/> / 上游类型解释。
    /// </summary>
    public abstract object? Resolve(
        IFlowContext context,
        VarType? expected = null);

    /// <summary><see langword="true"/> 表示未提供值。</summary>
    public abstract bool IsEmpty { get; }

    /// <summary>单例，表示"未提供值"。</summary>
    public static ParamValue None => NoneValue.Instance;
}
