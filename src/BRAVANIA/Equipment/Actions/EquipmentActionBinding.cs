namespace BRAVANIA.Equipment.Actions;

/// <summary>设备动作绑定。</summary>
public sealed class EquipmentActionBinding
{
}
