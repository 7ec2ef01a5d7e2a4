/*
 * Defines station data and static helpers that keep each station's automatic node result variables
 * in step with the nodes of its flows. EnsureStationNodeResultVariables finds or creates one
 * fixed-name group per station. It then gives every node a variable, found by a node-Id marker in
 * its Description or created under a unique name, and deletes auto variables whose marker matches
 * no current node. EnsureNodeResultVariable does the same lookup for one node and also stores a
 * value with an inferred type name. StationActionKeys lists the transfer action order and maps
 * keys to equipment action keys and display names.
 */
using System.Linq;
using BRAVANIA.Equipment.Actions;

namespace BRAVANIA.Flow.Models;

public class FlowStation
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string StationKey { get; set; } = string.Empty;
    public Dictionary<StationActionKey, EquipmentActionBinding> ActionBindings { get; set; } = new();
    public Guid? EquipmentModuleId { get; set; }
    public string Name { get; set; } = string.Empty;
    public List<FlowDef> Flows { get; set; } = new();
    public List<FlowLocalVariable> LocalVariables { get; set; } = new();
}

/// <summary>
/// Each auto-created result variable is tied to its node by marker text inside its Description, not
/// by its name.
/// </summary>
public static class FlowLocalVariableDefaults
{
    public const string StationNodeVariablesGroupName = "局部变量组";

    private const string NodeResultMarkerPrefix = "AutoNodeResult:";

    /// <summary>
    /// Returns how many stations got a newly created group; stations that already had one are not
    /// counted.
    /// </summary>
    public static int EnsureStationNodeVariableGroups(FlowProject? project)
    {
        if (project == null)
            return 0;

        var assignedCount = 0;
        foreach (var station in project.Stations.Where(station => station != null))
        {
            if (EnsureStationNodeVariableGroup(station).assigned)
                assignedCount++;
        }

        return assignedCount;
    }

    /// <summary>
    /// Counts only newly created variables, while existing ones just get their Description
    /// refreshed. Markers are gathered from all of the station's flows first, so the stale check
    /// compares against the full node set.
    /// </summary>
    public static int EnsureStationNodeResultVariables(FlowProject? project)
    {
        if (project == null)
            return 0;

        var assignedCount = 0;
        foreach (var station in project.Stations.Where(station => station != null))
        {
            EnsureStationNodeVariableGroup(station);

            var currentNodeMarkers = station.Flows
                .Where(flow => flow != null)
                .SelectMany(flow => flow.Nodes)
                .Where(node => node != null)
                .Select(node => CreateNodeResultMarker(node.Id))
                .ToHashSet(StringComparer.OrdinalIgnoreCase);

            foreach (var flow in station.Flows.Where(flow => flow != null))
            {
                foreach (var node in flow.Nodes.Where(node => node != null))
                {
                    if (EnsureNodeResultVariableDef(station, flow, node.Id, node.Name, node.NodeType).assigned)
                        assignedCount++;
                }
            }

            RemoveStaleNodeResultVariables(station, currentNodeMarkers);
        }

        return assignedCount;
    }

    public static (FlowLocalVariable group, bool assigned) EnsureStationNodeVariableGroup(FlowStation station)
    {
        // A null list is replaced so that the lookup and Insert below can run.
        station.LocalVariables ??= new List<FlowLocalVariable>();

        // Names match after trimming and ignoring case, so a group with extra spaces or other
        // casing is reused rather than duplicated.
        var group = station.LocalVariables.FirstOrDefault(group =>
            string.Equals(group.Name?.Trim(), StationNodeVariablesGroupName, StringComparison.OrdinalIgnoreCase));
        if (group != null)
        {
            group.Variables = group.Variables ?? new List<FlowVariable>();
            return (group, false);
        }

        group = new FlowLocalVariable
        {
            Name = StationNodeVariablesGroupName
        };
        // Inserted at index 0, so the node result group comes first in the station's list.
        station.LocalVariables.Insert(0, group);
        return (group, true);
    }

    public static FlowLocalVariable CreateStationNodeVariableGroup()
    {
        return new FlowLocalVariable
        {
            Name = StationNodeVariablesGroupName
        };
    }

    public static FlowVariable EnsureNodeResultVariable(
        FlowStation station,
        FlowDef flow,
        Guid nodeId,
        string? nodeName,
        string? nodeType,
        object? value)
    {
        // Type and value are overwritten on every call. For example, passing 5 sets DataType "int"
        // and Value 5 even if the variable was created as "string".
        var variable = EnsureNodeResultVariableDef(station, flow, nodeId, nodeName, nodeType).variable;
        variable.DataType = InferDataType(value);
        variable.Value = value;
        return variable;
    }

    private static (FlowVariable variable, bool assigned) EnsureNodeResultVariableDef(
        FlowStation station,
        FlowDef flow,
        Guid nodeId,
        string? nodeName,
        string? nodeType)
    {
        var (group, _) = EnsureStationNodeVariableGroup(station);
        group.Variables ??= new List<FlowVariable>();

        var marker = CreateNodeResultMarker(nodeId);
        // Lookup is a case-insensitive marker substring search in Description, so renaming a node
        // or flow keeps the same variable.
        var variable = group.Variables.FirstOrDefault(variable =>
            variable.Description?.IndexOf(marker, StringComparison.OrdinalIgnoreCase) >= 0);

        var assigned = false;
        if (variable == null)
        {
            variable = new FlowVariable
            {
                Name = CreateUniqueNodeResultVariableName(group, flow.Name, nodeName, nodeId),
                DataType = "string",
                Description = CreateNodeResultDescription(flow.Name, nodeName, nodeType, marker)
            };
            group.Variables.Add(variable);
            assigned = true;
        }
        else
        {
            // Existing variables keep their Name but get a Description rebuilt from the current
            // flow and node names.
            variable.Description = CreateNodeResultDescription(flow.Name, nodeName, nodeType, marker);
        }

        return (variable, assigned);
    }

    public static bool IsAutoNodeResultVariable(FlowVariable variable)
    {
        // A null Description makes the lifted comparison false, so such variables are never
        // treated as auto-created.
        return variable.Description?.IndexOf(NodeResultMarkerPrefix, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    private static string CreateNodeResultMarker(Guid nodeId)
    {
        // Format D writes the hyphenated 36-character Guid after the prefix.
        return $"{NodeResultMarkerPrefix}{nodeId:D}";
    }

    private static void RemoveStaleNodeResultVariables(FlowStation station, HashSet<string> currentNodeMarkers)
    {
        var (group, _) = EnsureStationNodeVariableGroup(station);
        group.Variables.RemoveAll(variable =>
        {
            if (!IsAutoNodeResultVariable(variable))
                return false;

            // Removes an auto variable only when its Description contains none of the station's
            // current node markers; variables without the prefix are kept.
            return currentNodeMarkers.All(marker => variable.Description?.IndexOf(marker, StringComparison.OrdinalIgnoreCase) < 0);
        });
    }

    private static string CreateNodeResultDescription(string flowName, string? nodeName, string? nodeType, string marker)
    {
        // Uses the node type, then "Node", when the node name is blank. The marker is appended
        // last, where the substring lookups find it.
        return $"节点执行结果: {FirstNonEmpty(flowName, "Flow")}/{FirstNonEmpty(nodeName, nodeType, "Node")}; {marker}";
    }

    private static string CreateUniqueNodeResultVariableName(FlowLocalVariable group, string? flowName, string? nodeName, Guid nodeId)
    {
        // For example, flow "Main" with node "Pick/Place" gives "Main.Pick.Place.Result".
        var baseName = NormalizeVariableNameSegment(flowName, "Flow") + "." +
                       NormalizeVariableNameSegment(nodeName, "Node") + ".Result";
        if (group.Variables.All(v => !string.Equals(v.Name, baseName, StringComparison.OrdinalIgnoreCase)))
            return baseName;

        // On a name clash, appends a dot and the first 8 hex digits of the node Id, because the
        // substring keeps baseName's length plus 9 characters.
        var uniqueName = $"{baseName}.{nodeId:N}".Substring(0, baseName.Length + 9);
        if (group.Variables.All(v => !string.Equals(v.Name, uniqueName, StringComparison.OrdinalIgnoreCase)))
            return uniqueName;

        // If that also clashes, the first 8 hex digits of a random Guid are used without a further
        // check.
        return $"{baseName}.{Guid.NewGuid():N}".Substring(0, baseName.Length + 9);
    }

    private static string NormalizeVariableNameSegment(string? value, string fallback)
    {
        // Slashes and backslashes become dots, and leading or trailing dots are removed. For
        // example, "/A\B/" gives "A.B", and "//" trims to empty, so the fallback is used.
        var normalized = FirstNonEmpty(value, fallback)
            .Replace('/', '.')
            .Replace('\\', '.')
            .Trim('.');

        return string.IsNullOrWhiteSpace(normalized) ? fallback : normalized;
    }

    private static string FirstNonEmpty(params string?[] values)
    {
        foreach (var value in values)
        {
            // Returns the first value that is not null or whitespace, trimmed; if all are blank,
            // the result is an empty string.
            if (!string.IsNullOrWhiteSpace(value))
                return value.Trim();
        }

        return string.Empty;
    }

    private static string InferDataType(object? value)
    {
        // Only bool, int and long keep their own names. Float, double and decimal map to "double",
        // and null or any other type, including short, maps to "string".
        return value switch
        {
            bool => "bool",
            int => "int",
            long => "long",
            float or double or decimal => "double",
            _ => "string"
        };
    }
}

/// <summary>工站流程编辑画布内置的稳定动作键。</summary>
public static class StationActionKeys
{
    /// <summary>
    /// Transfer phases in order: exit preparation, exit and exit completion, then the same three
    /// for entering.
    /// </summary>
    public static IReadOnlyList<StationActionKey> TransferSixPhase { get; } = new[]
    {
        StationActionKey.PrepareExit,
        StationActionKey.Exit,
        StationActionKey.ExitCompleted,
        StationActionKey.PrepareEnter,
        StationActionKey.Enter,
        StationActionKey.EnterCompleted
    };

    /// <summary>
    /// Holds the same six keys with Reset appended last, seven in all.
    /// </summary>
    public static IReadOnlyList<StationActionKey> TransferSixPhaseAndReset { get; } = TransferSixPhase
        .Concat(new[] { StationActionKey.Reset })
        .ToArray();

    public static EquipmentActionKey ToActionKey(this StationActionKey action)
    {
        // The key text is the enum member name, so renaming a member changes the equipment key it
        // maps to.
        return new EquipmentActionKey(action.ToString());
    }

    public static string ToDisplayName(this StationActionKey action)
    {
        // Members not listed here fall back to their enum name.
        return action switch
        {
            StationActionKey.PrepareExit => "准备出站",
            StationActionKey.Exit => "出站",
            StationActionKey.ExitCompleted => "出站完成",
            StationActionKey.PrepareEnter => "准备进站",
            StationActionKey.Enter => "进站",
            StationActionKey.EnterCompleted => "进站完成",
            StationActionKey.Reset => "复位",
            _ => action.ToString()
        };
    }
}
