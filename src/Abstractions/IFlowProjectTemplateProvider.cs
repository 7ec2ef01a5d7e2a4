using System.Collections.Generic;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// Provides project templates from plugins or embedded resources.
/// </summary>
public interface IFlowProjectTemplateProvider
{
    /// <summary>
    /// Machine type identifier (e.g., "COATER").
    /// </summary>
    string MachineTypeId { get; }

    /// <summary>
    /// Human-readable machine type name displayed in UI.
    /// </summary>
    string MachineTypeName { get; }

    /// <summary>
    /// Optional description of the template.
    /// </summary>
    string? Description { get; }

    /// <summary>
    /// Sort order for template lists.
    /// </summary>
    int Order { get; }

    /// <summary>
    /// Creates a default project instance from this template.
    /// </summary>
    FlowProject CreateDefaultProject();

    /// <summary>
    /// Returns Cfg defaults as key-value pairs.
    /// </summary>
    IReadOnlyDictionary<string, object> GetDefaultCfg();

    /// <summary>
    /// Optional: Returns equipment JSON to seed the project.
    /// </summary>
    string? GetDefaultEquipmentJson() => null;

    /// <summary>
    /// Optional: Returns hardware binding JSON to seed the project.
    /// </summary>
    string? GetDefaultHardwareBindingJson() => null;
}
