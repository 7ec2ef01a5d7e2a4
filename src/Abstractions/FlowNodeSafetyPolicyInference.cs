/*
 * Maps a node type name and a group to a default safety policy using a fixed precedence. The
 * Motion and ProcessChamber groups, or a type name containing a process keyword, give Required.
 * The Control, Data and Variable groups give None. Hardware-facing groups, or a type name
 * containing an action word, give Optional, and anything else gives None.
 */
using System;
using System.Linq;

namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// 安全控制生成时的节点安全策略默认值。
/// 运动、制程及已明确影响硬件/流程的分组使用 <see cref="FlowNodeSafetyPolicy.Required"/>，
/// 联动类节点使用 <see cref="FlowNodeSafetyPolicy.Optional"/>，纯逻辑/数据/变量不强制。
/// </summary>
public static class FlowNodeSafetyPolicyInference
{
    private static readonly FlowNodeGroup[] NoneGroups =
    {
        FlowNodeGroup.Control,
        FlowNodeGroup.Data,
        FlowNodeGroup.Variable
    };

    private static readonly FlowNodeGroup[] OptionalGroups =
    {
        FlowNodeGroup.Hardware,
        FlowNodeGroup.OnlineInteraction,
        FlowNodeGroup.Robot,
        FlowNodeGroup.WaferRobot
    };

    private static readonly string[] OptionalNodeTypeTokens =
    {
        "Set", "Send", "Write", "Reset", "Connect", "Link",
        "Open", "Close", "Enable", "Disable", "Start",
        "Run", "Stop", "Move", "Home", "Capture", "Pick",
        "Place", "Push", "Retract", "Cylinder", "Alarm",
        "Abort", "Pause"
    };

    /// <summary>按节点类型与分组推断默认策略。</summary>
    public static FlowNodeSafetyPolicy Infer(string? nodeType, string? group)
    {
        return Infer(nodeType, FlowNodeGroupInfo.Parse(group));
    }

    /// <summary>按节点类型与枚举分组推断默认策略。</summary>
    public static FlowNodeSafetyPolicy Infer(string? nodeType, FlowNodeGroup group)
    {
        // Order matters: a Data-group node named with a process keyword is still Required, while a
        // Variable-group node named SetX stays None because the None check comes before the token
        // match.
        if (group == FlowNodeGroup.Motion ||
            group == FlowNodeGroup.ProcessChamber ||
            ContainsAny(nodeType, "Process", "制程", "工艺"))
        {
            return FlowNodeSafetyPolicy.Required;
        }

        if (NoneGroups.Contains(group))
        {
            return FlowNodeSafetyPolicy.None;
        }

        if (OptionalGroups.Contains(group) || ContainsAny(nodeType, OptionalNodeTypeTokens))
        {
            return FlowNodeSafetyPolicy.Optional;
        }

        return FlowNodeSafetyPolicy.None;
    }

    private static bool ContainsAny(string? value, params string[] candidates)
    {
        // Matching is a case-insensitive substring search, so a type such as ResetCounter matches
        // both Set and Reset; a null or blank type matches nothing.
        return !string.IsNullOrWhiteSpace(value) &&
            candidates.Any(candidate => value.IndexOf(candidate, StringComparison.OrdinalIgnoreCase) >= 0);
    }
}
