/*
 * Exposes an operation handle and an equipment reference, both nullable, so consumers must handle
 * the unset case.
 */
using BRAVANIA.Core.Resources;
using BRAVANIA.Equipment.Operation;

namespace BRAVANIA.Flow.Abstractions
{
    /// <summary>
    /// 装备相关流程节点发布的用户态运行位置（单源）。
    /// 设备树绑定与语言状态机均从此处投影，禁止从引擎执行状态推导。
    /// </summary>
    public interface IFlowEquipmentRunState
    {
        OperationHandle? OperationHandle { get; }

        ResourceRef? EquipmentRef { get; }
    }
}
