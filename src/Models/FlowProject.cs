/*
 * Holds a project's device flows, stations with their own flows, variable groups and trigger
 * mappings, and offers lookups across them. AllFlows, FindFlow and the category queries search
 * device flows before station flows, in list order, so where Ids repeat the device flow is found
 * first. EnumerateFlowVariables walks global groups, device flow locals, station groups and
 * station flow locals, and pairs each non-null variable with a dotted path. AllFlowVariables and
 * EnsureFlowVariableIds build on it. Properties marked JsonIgnore are computed or runtime-only and
 * are left out of Newtonsoft serialization.
 */
using System.Linq;
using Newtonsoft.Json;
using BRAVANIA.Equipment.Actions;

namespace BRAVANIA.Flow.Models;

public class FlowProject
{
    /// <summary>合集级全局变量组（运行时可见，只读）</summary>
    [JsonIgnore]
    public IEnumerable<FlowVariable> AllGlobalVariables =>
        GlobalVariables.SelectMany(g => g.Variables);

    [JsonIgnore]
    public IEnumerable<FlowVariable> AllFlowVariables =>
        EnumerateFlowVariables().Select(item => item.Variable);

    [JsonIgnore]
    public FlowStation? CurrentStation { get; set; }

    public Guid Id { get; set; } = Guid.NewGuid();
    public string Name { get; set; } = string.Empty;
    public string Path { get; set; } = string.Empty;
    public string Version { get; set; } = "1.0.0";
    public string Description { get; set; } = string.Empty;
    public string MachineTypeId { get; set; } = string.Empty;
    public DateTime CreatedAt { get; set; } = DateTime.Now;
    public DateTime ModifiedAt { get; set; } = DateTime.Now;

    /// <summary>设备级流程列表</summary>
    public List<FlowDef> DeviceFlows { get; set; } = new();

    /// <summary>设备级系统流程槽位到设备动作的绑定。</summary>
    public Dictionary<SystemFlowSlot, EquipmentActionBinding> SystemFlowBindings { get; set; } = new();

    /// <summary>工站列表</summary>
    public List<FlowStation> Stations { get; set; } = new();

    /// <summary>合集全局变量组列表</summary>
    public List<FlowLocalVariable> GlobalVariables { get; set; } = new();

    public string MainFlowName { get; set; } = FlowUiDefaults.MainFlowName;

    public List<FlowTriggerMapping> Triggers { get; set; } = new();

    public List<string> OpenTabs { get; set; } = new();

    [JsonIgnore]
    public IEnumerable<FlowDef> AllFlows
    {
        get
        {
            foreach (var flow in DeviceFlows)
                yield return flow;
            foreach (var station in Stations)
                foreach (var flow in station.Flows)
                    yield return flow;
        }
    }

    public FlowDef? FindFlow(Guid flowId)
    {
        var deviceFlow = DeviceFlows.Find(x => x.Id == flowId);
        if (deviceFlow != null)
            return deviceFlow;

        foreach (var station in Stations)
        {
            var stationFlow = station.Flows.Find(x => x.Id == flowId);
            if (stationFlow != null)
                return stationFlow;
        }

        return null;
    }

    public FlowStation? FindStationByFlow(Guid flowId)
    {
        // Searches only station flows, so a device flow's Id gives null. The first station holding
        // the Id is returned.
        return Stations.Find(s => s.Flows.Exists(f => f.Id == flowId));
    }

    public IReadOnlyList<FlowDef> GetDeviceFlowsByCategory(params FlowCategory[] categories)
    {
        // A null or empty filter yields an empty list, not all flows.
        if (categories == null || categories.Length == 0)
            return Array.Empty<FlowDef>();

        var categorySet = new HashSet<FlowCategory>(categories);
        return DeviceFlows
            .Where(flow => categorySet.Contains(flow.Category))
            .ToList();
    }

    public IReadOnlyList<FlowDef> GetStationFlowsByCategory(params FlowCategory[] categories)
    {
        if (categories == null || categories.Length == 0)
            return Array.Empty<FlowDef>();

        var categorySet = new HashSet<FlowCategory>(categories);
        return Stations
            .SelectMany(station => station.Flows)
            .Where(flow => categorySet.Contains(flow.Category))
            .ToList();
    }

    public IReadOnlyList<FlowDef> GetFlowsByCategory(params FlowCategory[] categories)
    {
        // Follows the same empty-filter rule, and duplicate categories collapse into the set.
        if (categories == null || categories.Length == 0)
            return Array.Empty<FlowDef>();

        var categorySet = new HashSet<FlowCategory>(categories);
        return AllFlows
            .Where(flow => categorySet.Contains(flow.Category))
            .ToList();
    }

    public IReadOnlyList<Guid> GetFlowIdsByCategory(params FlowCategory[] categories)
    {
        return GetFlowsByCategory(categories)
            .Select(flow => flow.Id)
            .ToList();
    }

    /// <summary>
    /// Gives a fresh Guid to every enumerated variable whose Id is Guid.Empty and returns how many
    /// changed. For example, three variables with one empty Id return 1, and a second call returns
    /// 0.
    /// </summary>
    public int EnsureFlowVariableIds()
    {
        var assignedCount = 0;

        foreach (var variable in EnumerateFlowVariables().Select(item => item.Variable))
        {
            if (variable.Id != Guid.Empty)
                continue;

            variable.Id = Guid.NewGuid();
            assignedCount++;
        }

        return assignedCount;
    }

    public IEnumerable<(FlowVariable Variable, string Path)> EnumerateFlowVariables()
    {
        foreach (var group in GlobalVariables.Where(g => g != null))
        {
            foreach (var variable in group.Variables.Where(variable => variable != null))
            {
                // As a path example, group "IO" with variable "Start" gives "Global.IO.Start".
                yield return (variable, JoinName("Global", group.Name, variable.Name));
            }
        }

        foreach (var flow in DeviceFlows.Where(flow => flow != null))
        {
            // The path uses the variable's own Name, not the dictionary key.
            foreach (var variable in flow.LocalVariables.Where(pair => pair.Value != null))
            {
                yield return (variable.Value, JoinName("Device", flow.Name, variable.Value.Name));
            }
        }

        foreach (var station in Stations.Where(station => station != null))
        {
            foreach (var group in station.LocalVariables.Where(group => group != null))
            {
                foreach (var variable in group.Variables.Where(variable => variable != null))
                {
                    // Station groups and station flows both use the station name as the first
                    // segment, for example "ST1.Main.Speed".
                    yield return (variable, JoinName(station.Name, group.Name, variable.Name));
                }
            }

            foreach (var flow in station.Flows.Where(flow => flow != null))
            {
                foreach (var variable in flow.LocalVariables.Where(pair => pair.Value != null))
                {
                    yield return (variable.Value, JoinName(station.Name, flow.Name, variable.Value.Name));
                }
            }
        }
    }

    /// <summary>
    /// Drops null or whitespace segments and trims the rest before joining them with dots. For
    /// example, ("Global", " ", " Speed ") gives "Global.Speed", and input that is all blank gives
    /// "Unnamed".
    /// </summary>
    private static string JoinName(params string[] segments)
    {
        var normalized = segments
            .Where(segment => !string.IsNullOrWhiteSpace(segment))
            .Select(segment => segment.Trim())
            .ToArray();

        return normalized.Length == 0 ? "Unnamed" : string.Join(".", normalized);
    }
}
