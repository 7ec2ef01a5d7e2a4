/*
 * Enumerates the four command outcomes; Succeeded is zero and so the default.
 */
namespace BRAVANIA.Equipment.Capabilities;

/// <summary>设备命令结果的种类。</summary>
public enum EqpCommandStatus
{
    Succeeded,
    Cancelled,
    Rejected,
    Faulted
}
