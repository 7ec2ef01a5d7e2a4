using BRAVANIA.Equipment.Actions;
using System;

namespace BRAVANIA.Flow.Models;

/// <summary>
/// Equipment 设备动作名称与 Flow 流程的本地绑定关系，用于设备自定义动作配置和 Macro 按键触发。
/// </summary>
public sealed record ActionFlowBinding(
    EquipmentActionKey Key,
    string Name,
    Guid FlowId,
    EquipmentActionState State);
