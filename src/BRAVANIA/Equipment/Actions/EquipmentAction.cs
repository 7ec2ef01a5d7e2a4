/*
 * Defines the base for equipment actions, each running asynchronously against an action context
 * and returning a command result.
 */
using BRAVANIA.Equipment.Capabilities;

namespace BRAVANIA.Equipment.Actions;

/// <summary>设备动作基类；具体动作由设备插件提供。</summary>
public abstract class EquipmentAction
{
    public abstract ValueTask<EqpCommandResult> ExecuteAsync(EquipmentActionContext context, CancellationToken ct);
}
