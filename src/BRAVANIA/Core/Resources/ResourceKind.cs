/*
 * Lists the resource kinds; None is the zero value, so default references carry it.
 */
namespace BRAVANIA.Core.Resources;

/// <summary>资源种类；None 为默认值。</summary>
public enum ResourceKind
{
    None,
    Unknown,
    Auto,
    Variable,
    GlobalVariable,
    FlowVariable
}
