using BRAVANIA.Core;

namespace BRAVANIA.Flow.Abstractions.Metadata;

/// <summary>选项查询上下文。</summary>
public sealed class ParamOptionsQuery
{
    /// <summary>节点实例（用于上下文过滤）。</summary>
    public object? NodeInstance { get; set; }
    /// <summary>参数描述符。</summary>
    public ParamDescriptor? Parameter { get; set; }
    /// <summary>搜索过滤。</summary>
    public string? Filter { get; set; }
}
