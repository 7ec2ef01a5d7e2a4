/*
 * Class-level attribute that tags a flow node type with its type key, group and display name,
 * fixed by the constructor, plus optional icon, shape and safety policy settings.
 */
namespace BRAVANIA.Flow.Abstractions;

[AttributeUsage(AttributeTargets.Class)]
public class FlowNodeAttribute : Attribute
{
    public string NodeType { get; }

    /// <summary>
    /// The group text is not stored; it is looked up from GroupKind through FlowNodeGroupInfo on
    /// every read.
    /// </summary>
    public string Group => FlowNodeGroupInfo.GetDisplayName(GroupKind);

    public FlowNodeGroup GroupKind { get; }

    public string DisplayName { get; }

    public string? Icon { get; set; }

    public string? IconAsset { get; set; }

    public FlowNodeShape Shape { get; set; }

    public FlowNodeSafetyPolicy SafetyPolicy { get; set; }

    public FlowNodeAttribute(string nodeType, FlowNodeGroup group, string displayName)
    {
        NodeType = nodeType;
        GroupKind = group;
        DisplayName = displayName;
    }
}
