using System;
using BRAVANIA.Core.Resources;

namespace BRAVANIA.Flow.Abstractions.Metadata;

/// <summary>
/// 用于标注节点属性的编辑元数据。
/// 运行引擎与 UI 编辑器通过反射读取此特性，实现「信息硬编码于节点属性」。
/// </summary>
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public sealed class ParamAttribute : Attribute
{
    /// <summary>参数显示名（默认使用属性名）。</summary>
    public string? Label { get; set; }

    /// <summary>属性分组（UI 用于折叠）。</summary>
    public string Group { get; set; } = "General";

    /// <summary>属性在 UI 中的显示顺序，数值越小越靠前。</summary>
    public int Order { get; set; }

    /// <summary>编辑器控件类型。默认 <see cref="ParamKind.Union"/>(向后兼容历史节点)。</summary>
    public ParamKind Kind { get; set; } = ParamKind.Union;

    /// <summary>当 <see cref="Kind"/> 为 <see cref="ParamKind.Resource"/> 时，对应的资源种类。</summary>
    public ResourceKind Resource { get; set; } = ResourceKind.None;

    /// <summary>目标 CLR 类型（可选）。Union/并列时用于运行期转换与设计期推导范型。</summary>
    public Type? TargetType { get; set; }

    /// <summary>若类型由另一属性决定：业务语义上的 DataType 属性名。运行期节点 Execute 时按值查 <see cref="TargetType"/> 表。</summary>
    public string? TargetTypeFrom { get; set; }

    /// <summary>参数是否必填</summary>
    public bool Required { get; set; }

    /// <summary>参数是否只读</summary>
    public bool ReadOnly { get; set; }

    /// <summary>选项列表动态来源</summary>
    public string? OptionsProvider { get; set; }

    /// <summary>
    /// Condition string controlling editor visibility; its syntax is defined by the consumer.
    /// </summary>
    public string? VisibleWhen { get; set; }

    /// <summary>
    /// Free-text help shown for the parameter.
    /// </summary>
    public string? Description { get; set; }

    /// <summary>选项尾部追加的空选项占位文案（如「不订阅」）。</summary>
    public string? EmptyLabel { get; set; }
}
