namespace BRAVANIA.Equipment.Actions;

/// <summary>设备动作键；按值相等。</summary>
public readonly record struct EquipmentActionKey(string Value);
