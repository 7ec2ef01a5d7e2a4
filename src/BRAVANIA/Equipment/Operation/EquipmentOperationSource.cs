namespace BRAVANIA.Equipment.Operation;

/// <summary>设备操作的所属来源；仅随运行请求传递。</summary>
public sealed class EquipmentOperationSource
{
}
