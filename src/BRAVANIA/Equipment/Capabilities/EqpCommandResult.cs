/*
 * Immutable outcome of an equipment command, built through one factory per status so that each
 * status gets a consistent shape.
 */
using BRAVANIA.Core.Resources;

namespace BRAVANIA.Equipment.Capabilities;

/// <summary>设备命令结果：成功、取消、拒绝或故障。</summary>
public sealed record EqpCommandResult(
    EqpCommandStatus Status,
    ResourceRef Owner,
    string Code,
    string Message,
    Exception? Exception)
{
    /// <summary>
    /// Only Succeeded counts as success; Cancelled, Rejected and Faulted all read false.
    /// </summary>
    public bool IsSuccess => Status == EqpCommandStatus.Succeeded;

    public static EqpCommandResult Succeeded(ResourceRef owner, string code, string message) =>
        new(EqpCommandStatus.Succeeded, owner, code, message, null);

    /// <summary>取消结果的 Code 固定为 "Cancelled"。</summary>
    public static EqpCommandResult Cancelled(ResourceRef owner, string message) =>
        new(EqpCommandStatus.Cancelled, owner, "Cancelled", message, null);

    public static EqpCommandResult Rejected(ResourceRef owner, string code, string message) =>
        new(EqpCommandStatus.Rejected, owner, code, message, null);

    /// <summary>
    /// Only the Faulted factory can carry an exception; the other three factories always pass null.
    /// </summary>
    public static EqpCommandResult Faulted(ResourceRef owner, string code, string message, Exception? exception) =>
        new(EqpCommandStatus.Faulted, owner, code, message, exception);
}
