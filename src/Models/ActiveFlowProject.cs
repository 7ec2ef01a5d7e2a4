using System;

namespace BRAVANIA.Flow.Models;

/// <summary>
/// 当前 Foundation 激活的 Flow 项目绑定版本。Flow 运行时只通过它绑定流程，不决定项目路径。
/// </summary>
public sealed record ActiveFlowProject(
    Guid ProjectId,
    string? Version,
    string? Path,
    string? ContentFingerprint,
    DateTimeOffset AppliedAtUtc);
