/*
 * Editor metadata for one node type, in the form INodeMetadataCatalog returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRAVANIA.Flow.Abstractions.Metadata;

public sealed class NodeDescriptor
{
    public string NodeType { get; set; } = string.Empty;
    public string DisplayName { get; set; } = string.Empty;
    /// <summary>
    /// Group is derived rather than stored: the getter renders the display name of GroupKind, and
    /// the setter parses text back into GroupKind.
    /// </summary>
    public string Group
    {
        get => FlowNodeGroupInfo.GetDisplayName(GroupKind);
        set => GroupKind = FlowNodeGroupInfo.Parse(value);
    }

    public FlowNodeGroup GroupKind { get; set; } = FlowNodeGroup.General;
    public Type ClrType { get; set; } = typeof(object);
    public string? Icon { get; set; }
    public string? IconAsset { get; set; }
    public FlowNodeShape Shape { get; set; } = FlowNodeShape.Standard;
    public FlowNodeSafetyPolicy SafetyPolicy { get; set; } = FlowNodeSafetyPolicy.None;
    public FlowNodeSettingsDescriptor? Settings { get; set; }
    public IReadOnlyList<ParamDescriptor> Parameters { get; set; } = Array.Empty<ParamDescriptor>();

    /// <summary>
    /// Parameters are sorted by Order before grouping, so each Group bucket keeps that order, and
    /// buckets appear in the order of their first parameter.
    /// </summary>
    public IEnumerable<IGrouping<string, ParamDescriptor>> GroupedParameters =>
        Parameters.OrderBy(p => p.Order).GroupBy(p => p.Group);
}
