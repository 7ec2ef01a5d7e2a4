/*
 * Extension helpers that build companion variable names by appending a suffix to a resource's
 * resolved base name, then read or write through those names. The ResourceValue overloads unwrap
 * Ref and delegate to the ResourceRef forms.
 */
using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Models;
using BRAVANIA.Variable.Abstractions;
using BRAVANIA.Variable.Models;

namespace BRAVANIA.Flow.Abstractions.Values;

public static class ResourceRefFlowContextExtensions
{
    public static string? ResolveVariableName(this IFlowContext context, ResourceRef reference, string suffix)
    {
        var baseName = context.ResolveVariableName(reference);
        // A null, empty or whitespace base name yields null rather than the bare suffix; for
        // example, base "Axis1" with suffix ".Pos" gives "Axis1.Pos".
        if (!string.IsNullOrWhiteSpace(baseName))
        {
            return baseName + suffix;
        }
        return null;
    }

    /// <summary>将给定值写入资源伴随变量（基名 + 后缀）。</summary>
    public static void SetVariable(this IFlowContext context, ResourceRef reference, string suffix, object? value)
    {
        var name = ResolveVariableName(context, reference, suffix);
        // When the name cannot be resolved, the write does nothing.
        if (!string.IsNullOrWhiteSpace(name))
        {
            context.SetVariable(name, value);
        }
    }

    /// <summary>将给定值写入资源变量。</summary>
    public static void SetVariable(this IFlowContext context, ResourceValue reference, object? value)
    {
        context.SetVariable(reference.Ref, value);
    }

    /// <summary>将给定值写入资源伴随变量。</summary>
    public static void SetVariable(this IFlowContext context, ResourceValue reference, string suffix, object? value)
    {
        SetVariable(context, reference.Ref, suffix, value);
    }

    /// <summary>读取资源伴随变量当前值（基名 + 后缀）。</summary>
    public static object? GetVariable(this IFlowContext context, ResourceRef reference, string suffix)
    {
        var name = ResolveVariableName(context, reference, suffix);
        // Reads return null when the name cannot be resolved, which looks the same as a stored
        // null.
        if (!string.IsNullOrWhiteSpace(name))
        {
            return context.GetVariable(name);
        }
        return null;
    }
}
