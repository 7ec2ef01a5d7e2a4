/*
 * Checks FlowProject lookups and category queries over device and station flows, variable
 * enumeration and ID assignment, station node result variables that follow their nodes, and
 * station action key mapping. Each test starts from CreateProject: two device flows, Main as Init
 * and an unnamed Auto flow, and a station StnA holding the Init flow Load.
 */
using BRAVANIA.Equipment.Actions;
using BRAVANIA.Flow.Models;

namespace Flow.Tests;

public class FlowProjectTests
{
    private static (FlowProject Project, FlowDef DeviceFlow, FlowStation Station, FlowDef StationFlow) CreateProject()
    {
        var deviceFlow = new FlowDef { Name = "Main", Category = FlowCategory.Init };
        var stationFlow = new FlowDef { Name = "Load", Category = FlowCategory.Init };
        var station = new FlowStation { Name = "StnA", Flows = { stationFlow } };
        var project = new FlowProject { DeviceFlows = { deviceFlow, new FlowDef { Category = FlowCategory.Auto } }, Stations = { station } };
        return (project, deviceFlow, station, stationFlow);
    }

    [Fact]
    public void FindFlowAndItsStation()
    {
        var (project, deviceFlow, station, stationFlow) = CreateProject();

        // FindFlow searches both device and station flows, while FindStationByFlow returns null
        // for a device flow.
        Assert.Same(deviceFlow, project.FindFlow(deviceFlow.Id));
        Assert.Same(stationFlow, project.FindFlow(stationFlow.Id));
        Assert.Null(project.FindFlow(Guid.NewGuid()));
        Assert.Same(station, project.FindStationByFlow(stationFlow.Id));
        Assert.Null(project.FindStationByFlow(deviceFlow.Id));
    }

    [Fact]
    public void CategoryQueriesListDeviceFlowsFirstAndNothingForNoCategory()
    {
        var (project, deviceFlow, _, stationFlow) = CreateProject();

        // Init IDs list the device flow Main before the station flow Load; calling with no
        // categories gives an empty result.
        Assert.Equal(new[] { deviceFlow.Id, stationFlow.Id }, project.GetFlowIdsByCategory(FlowCategory.Init));
        Assert.Equal(new[] { stationFlow }, project.GetStationFlowsByCategory(FlowCategory.Init));
        Assert.Single(project.GetDeviceFlowsByCategory(FlowCategory.Auto));
        Assert.Empty(project.GetFlowsByCategory());
    }

    [Fact]
    public void FlowVariablesAreListedWithPathsAndGetIdsOnce()
    {
        var (project, deviceFlow, station, stationFlow) = CreateProject();
        project.GlobalVariables.Add(new FlowLocalVariable { Name = " Io ", Variables = { new FlowVariable { Name = "Start" } } });
        deviceFlow.LocalVariables["k"] = new FlowVariable { Name = "Count" };
        station.LocalVariables.Add(new FlowLocalVariable { Name = "Group", Variables = { new FlowVariable { Name = "Ready", Id = Guid.NewGuid() } } });
        stationFlow.LocalVariables["k"] = new FlowVariable { Name = "Slot" };

        // Paths join scope, group or flow name, and variable name: Global for project groups,
        // Device plus the flow name for device flow locals, and the station name for station
        // groups and station flow locals, in that order; the group name " Io " appears trimmed.
        Assert.Equal(
            new[] { "Global.Io.Start", "Device.Main.Count", "StnA.Group.Ready", "StnA.Load.Slot" },
            project.EnumerateFlowVariables().Select(item => item.Path));
        // Three of the four variables lack an ID and Ready already has one, so the first call
        // assigns 3 and a repeat assigns none.
        Assert.Equal(3, project.EnsureFlowVariableIds());
        Assert.Equal(0, project.EnsureFlowVariableIds());
    }

    [Fact]
    public void StationNodeResultVariablesFollowTheNodes()
    {
        var (project, _, station, stationFlow) = CreateProject();
        var move = new FlowNodeData { Name = "Move" };
        stationFlow.Nodes.Add(move);
        // The station's node variable group already holds a variable named Load.Move.Result, the
        // name the Move node in Load would use.
        var group = FlowLocalVariableDefaults.EnsureStationNodeVariableGroup(station).group;
        group.Variables.Add(new FlowVariable { Name = "Load.Move.Result" });

        // The preset name is taken, so one variable is added; a second call adds none.
        Assert.Equal(1, FlowLocalVariableDefaults.EnsureStationNodeResultVariables(project));
        Assert.Equal(0, FlowLocalVariableDefaults.EnsureStationNodeResultVariables(project));
        // The new name appends a dot and the node ID in N form, cut to 25 characters: 16 for
        // Load.Move.Result, one dot, then the first 8 hex digits.
        Assert.Equal($"Load.Move.Result.{move.Id:N}"[..25], group.Variables[1].Name);

        stationFlow.Nodes.Clear();
        FlowLocalVariableDefaults.EnsureStationNodeResultVariables(project);

        // Once the node is gone its suffixed variable is removed, leaving only the preset one.
        Assert.Equal("Load.Move.Result", Assert.Single(group.Variables).Name);
    }

    [Fact]
    public void StationActionKeysMapToActionKeysAndDisplayNames()
    {
        // Enter maps to the action key Enter and the display name 进站.
        Assert.Equal(new EquipmentActionKey("Enter"), StationActionKey.Enter.ToActionKey());
        Assert.Equal("进站", StationActionKey.Enter.ToDisplayName());
    }
}
