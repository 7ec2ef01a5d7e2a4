namespace BRAVANIA.Flow.Abstractions.Metadata;

/// <summary>
/// Flow 节点参数来源类型。
/// 供 <see cref="NodeParamBinding.ParamKind"/> 使用，区分参数值的取值方式。
/// </summary>
public enum ParamKind
{
    /// <summary>自动推断（与旧数据兼容）。</summary>
    Auto = 0,

    /// <summary>字面量常量，使用 <see cref="NodeParamBinding.Value"/>。</summary>
    Literal = 1,

    /// <summary>枚举常量，使用 <see cref="NodeParamBinding.Value"/>。</summary>
    Enum = 2,

    /// <summary>引用上游节点产物，通过 <see cref="NodeParamBinding.SourceNodeId"/> 定位。</summary>
    NodeOutRef = 3,

    /// <summary>表达式参数，预留给后续表达式编辑器和求值器。</summary>
    Expression = 4,

    /// <summary>多选联合参数，使用 <see cref="NodeParamBinding.UnionFrame"/> 表达 AND/OR 逻辑。</summary>
    Union = 5,

    /// <summary>资源选择参数，使用 <see cref="NodeParamBinding.ResourceId"/> 和 <see cref="NodeParamBinding.ResourceKind"/>。</summary>
    Resource = 7
}
