/*
 * Per-property editor metadata for one node parameter. It has the same fields as ParamAttribute,
 * plus the CLR type, static options, range and the reflected PropertyInfo.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Abstractions.Metadata;

namespace BRAVANIA.Flow.Abstractions.Metadata;

public sealed class ParamDescriptor
{
    public string NodeType { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// Falls back to Name when Label is null, empty or whitespace; for example, Label "  " with
    /// Name "Speed" displays Speed.
    /// </summary>
    public string DisplayLabel => string.IsNullOrWhiteSpace(Label) ? Name : Label!;
    public string? Label { get; set; }
    public string Group { get; set; } = "General";
    public int Order { get; set; }
    public Type ClrType { get; set; } = typeof(object);
    public ParamKind Kind { get; set; } = ParamKind.Union;
    /// <summary>
    /// Nullable here, unlike ParamAttribute.Resource, which defaults to ResourceKind.None.
    /// </summary>
    public ResourceKind? ResourceKind { get; set; }
    public Type? TargetType { get; set; }
    public string? TargetTypeFrom { get; set; }
    public string? OptionsProvider { get; set; }
    public IReadOnlyList<ParamOptionInfo>? StaticOptions { get; set; }
    public ParamRangeAttribute? Range { get; set; }
    public string? VisibleWhen { get; set; }
    public string? Description { get; set; }
    public string? EmptyLabel { get; set; }
    public bool Required { get; set; }
    public bool ReadOnly { get; set; }
    public PropertyInfo? Property { get; set; }
}
