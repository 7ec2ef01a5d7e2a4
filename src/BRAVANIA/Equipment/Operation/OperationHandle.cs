namespace BRAVANIA.Equipment.Operation;

/// <summary>标识一次设备操作的句柄。</summary>
public readonly record struct OperationHandle(Guid Id);
