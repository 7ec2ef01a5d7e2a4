namespace BRAVANIA.Equipment.Actions;

/// <summary>设备动作状态。</summary>
public sealed class EquipmentActionState
{
}
