/*
 * Describes one registered node type: key, display name, CLR type, group, icons and shape.
 */
using System;

namespace BRAVANIA.Flow.Abstractions;

public sealed class FlowNodeRegistration
{
    public string NodeType { get; set; } = string.Empty;
    public string DisplayName { get; set; } = string.Empty;
    public Type ClrType { get; set; } = typeof(object);
    /// <summary>
    /// A string view of GroupKind. Reading gives its display name; writing parses through
    /// FlowNodeGroupInfo.Parse, so unrecognised text becomes General.
    /// </summary>
    public string Group
    {
        get => GroupKind.GetDisplayName();
        set => GroupKind = FlowNodeGroupInfo.Parse(value);
    }

    public FlowNodeGroup GroupKind { get; set; }
    public string? Icon { get; set; }
    public string? IconAsset { get; set; }
    public FlowNodeShape Shape { get; set; }
    /// <summary>Per-node icon bytes; null when the node has no custom icon.</summary>
    public byte[]? IconData { get; set; }
}
