/*
 * Carries the same station fields as FlowStation, but lists flows as strings in FlowFiles instead
 * of FlowDef objects, so it holds no flow definitions.
 */
using BRAVANIA.Equipment.Actions;

namespace BRAVANIA.Flow.Models;

public class FlowStationIndex
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string StationKey { get; set; } = string.Empty;
    public Dictionary<StationActionKey, EquipmentActionBinding> ActionBindings { get; set; } = new();
    public Guid? EquipmentModuleId { get; set; }
    public string Name { get; set; } = string.Empty;
    public List<string> FlowFiles { get; set; } = new();
    public List<FlowLocalVariable> LocalVariables { get; set; } = new();
}
