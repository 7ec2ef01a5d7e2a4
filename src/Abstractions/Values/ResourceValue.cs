/*
 * Wraps a ResourceRef as a parameter value. Global and flow variable references resolve to their
 * current runtime value, converted when a type is expected, and any other kind resolves to the
 * reference itself. ResourceValueVariableHelpers works out the declared VarType of a referenced
 * variable and falls back to Str whenever the reference, definition or data type is not found.
 */
using System;
using System.Linq;
using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Abstractions.Metadata;
using BRAVANIA.Flow.Models;
using BRAVANIA.Variable.Abstractions;
using BRAVANIA.Variable.Models;

namespace BRAVANIA.Flow.Abstractions.Values;

/// <summary>
/// 资源引用类值（运行时通过 GUID 解引用）。
/// 变量类资源根据 <c>Resource.Variable</c> 特性自动绑定实例；
/// 算式类资源需配套使用专用的 <see cref="ParamValue"/> 子类型。
/// </summary>
public sealed class ResourceValue : ParamValue
{
    /// <summary>
    /// Returns a new instance on every access, so a caller may change it without affecting other
    /// callers.
    /// </summary>
    public static ResourceValue Empty => new ResourceValue();

    /// <summary>强类型资源引用。</summary>
    public ResourceRef Ref { get; set; }

    /// <inheritdoc/>
    public override bool IsEmpty => Ref.IsEmpty;

    public static ResourceValue Of(ResourceRef resource) => new() { Ref = resource };

    /// <inheritdoc/>
    public override object? Resolve(IFlowContext context, VarType? expected = null)
    {
        if (IsEmpty) return null;
        switch (Ref.Kind)
        {
            case ResourceKind.GlobalVariable:
            case ResourceKind.FlowVariable:
                {
                    var value = context.GetVariable(Ref);
                    // A missing variable returns null before conversion, so the converter never
                    // receives null.
                    if (value is null) return null;
                    return expected.HasValue
                        ? context.ValueConverter.ConvertValue(expected.Value, value)
                        : value;
                }

            // Non-variable kinds return the ResourceRef unchanged and ignore expected.
            default:
                return Ref;
        }
    }

    /// <summary>
    /// 解析 <see cref="ResourceKind.GlobalVariable"/>/<see cref="ResourceKind.FlowVariable"/> 的目标变量类型。
    /// GlobalVariable 走 <see cref="IVariableService.GetDef"/>；FlowVariable 走 <see cref="FlowProject.EnumerateFlowVariables"/>。
    /// </summary>
    public VarType ResolveVarType(IFlowContext context)
        => ResourceValueVariableHelpers.ResolveVarType(this, context);

    public string ResolveNameOrDisplay(IFlowContext context)
    {
        // Falls back to the reference's ToString when the context cannot resolve a name.
        return context.ResolveVariableName(Ref) ?? Ref.ToString();
    }
}

/// <summary>变量类引用解析的公共逻辑（节点层也可调用）。</summary>
public static class ResourceValueVariableHelpers
{
    public static VarType ResolveVarType(ResourceValue value, IFlowContext context)
    {
        if (value.IsEmpty) return VarType.Str;
        if (value.Ref.Kind == ResourceKind.GlobalVariable)
        {
            // Global variables look up the snapshot by Id, then fetch its definition by the
            // snapshot's Path; a null service, snapshot or definition gives Str.
            var snapshot = context.VariableService?.GetById(value.Ref.Id);
            if (snapshot is { } snap)
            {
                var def = context.VariableService!.GetDef(snap.Path);
                return def?.Type ?? VarType.Str;
            }
            return VarType.Str;
        }
        if (value.Ref.Kind == ResourceKind.FlowVariable)
        {
            // Flow variables call EnsureFlowVariableIds before matching by Id. When nothing
            // matches, FirstOrDefault returns a default tuple whose Item1 is null, and that maps
            // to Str.
            context.Project.EnsureFlowVariableIds();
            var flowVar = context.Project.EnumerateFlowVariables()
                .FirstOrDefault(item => item.Item1?.Id == value.Ref.Id)
                .Item1;
            return ToVarType(flowVar?.DataType);
        }
        return VarType.Str;
    }

    /// <summary>
    /// Trims and lowercases the text first; for example, " Float " becomes Double, and unknown or
    /// null text becomes Str.
    /// </summary>
    static VarType ToVarType(string? dataType) => dataType?.Trim().ToLowerInvariant() switch
    {
        "bool" or "boolean" => VarType.Bool,
        "int" => VarType.Int,
        "long" => VarType.Long,
        "double" or "float" or "decimal" => VarType.Double,
        _ => VarType.Str,
    };
}
