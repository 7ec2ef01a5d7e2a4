/*
 * Finds the flows of a project that can reach a raw endpoint node, directly or through sub-flow
 * calls. Flows with an enabled SetDO or WaitDI node seed the set, then FindUnsafeFlowIds keeps
 * adding flows whose enabled SubFlow node names a flow already in it.
 */
using System.Text.Json;

namespace BRAVANIA.Flow.Models;

/// <summary>FLOW 도달 그래프에 Raw 단자 제어가 있는 Flow를 찾는 판단입니다.</summary>
public static class FlowRawEndpointPolicy
{
    private static readonly HashSet<string> RawNodeTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        "SetDO",
        "WaitDI",
    };

    /// <summary>프로젝트에서 Raw 제어가 도달하는 Flow ID를 계산합니다.</summary>
    public static IReadOnlySet<Guid> FindUnsafeFlowIds(FlowProject project)
    {
        ArgumentNullException.ThrowIfNull(project);
        var flows = project.AllFlows.ToArray();
        // Names match case-insensitively, and for duplicate names the first flow in AllFlows order
        // wins; flows with blank names can never be sub-flow targets.
        var byName = flows
            .Where(flow => !string.IsNullOrWhiteSpace(flow.Name))
            .GroupBy(flow => flow.Name, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(group => group.Key, group => group.First(), StringComparer.OrdinalIgnoreCase);
        var unsafeIds = flows
            .Where(flow => flow.Nodes.Any(node =>
                node.IsEnabled && RawNodeTypes.Contains(node.NodeType)))
            .Select(flow => flow.Id)
            .ToHashSet();

        // Passes repeat until nothing is added, so chains of any depth propagate: if A calls B and
        // B calls C with SetDO, one pass may add only B and the next adds A.
        var changed = true;
        while (changed)
        {
            changed = false;
            foreach (var flow in flows.Where(flow => !unsafeIds.Contains(flow.Id)))
            {
                var referencesUnsafe = flow.Nodes.Any(node =>
                    node.IsEnabled
                    && string.Equals(node.NodeType, "SubFlow", StringComparison.OrdinalIgnoreCase)
                    && TryReadFlowName(node.Parameters, out var childName)
                    && byName.TryGetValue(childName, out var child)
                    && unsafeIds.Contains(child.Id));
                if (!referencesUnsafe)
                {
                    continue;
                }

                unsafeIds.Add(flow.Id);
                changed = true;
            }
        }

        return unsafeIds;
    }

    private static bool TryReadFlowName(
        IReadOnlyDictionary<string, object?> parameters,
        out string name)
    {
        name = string.Empty;
        if (!parameters.TryGetValue("FlowName", out var raw) || raw is null)
        {
            return false;
        }

        // Accepts a plain string, a JSON string element or any value's ToString, trimmed; a
        // whitespace-only name returns false.
        name = raw switch
        {
            string text => text.Trim(),
            JsonElement { ValueKind: JsonValueKind.String } element => element.GetString()?.Trim() ?? string.Empty,
            _ => raw.ToString()?.Trim() ?? string.Empty,
        };
        return name.Length > 0;
    }
}
