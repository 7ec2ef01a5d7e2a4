namespace BRAVANIA.Flow.Models;

/// <summary>SW Startup 사이클 시작 신호.</summary>
public sealed record SoftwareStartupStartContext(
    DateTimeOffset RequestedAtUtc,
    string Detail);
