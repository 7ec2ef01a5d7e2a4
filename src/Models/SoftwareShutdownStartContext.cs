/*
 * Holds the reason, request time and detail of a software shutdown as read-only values; a null
 * detail is stored as an empty string, so Detail is never null.
 */
using BRAVANIA.Process.Models;

namespace BRAVANIA.Flow.Models;

/// <summary>SW Shutdown 시작 신호.</summary>
public sealed class SoftwareShutdownStartContext
{
    public SoftwareShutdownStartContext(
        SoftwareShutdownReason reason,
        DateTimeOffset requestedAtUtc,
        string? detail)
    {
        Reason = reason;
        RequestedAtUtc = requestedAtUtc;
        Detail = detail ?? string.Empty;
    }

    public SoftwareShutdownReason Reason { get; }
    public DateTimeOffset RequestedAtUtc { get; }
    public string Detail { get; }
}
