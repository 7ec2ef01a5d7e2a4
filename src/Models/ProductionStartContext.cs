using BRAVANIA.Process.Models;
using BRAVANIA.Process.Production;

namespace BRAVANIA.Flow.Models;

/// <summary>
/// Process Production Job을 Flow 입력으로 변환한 계약.
/// </summary>
public sealed record ProductionStartContext(
    string JobId,
    string CorrelationId,
    Guid ActivationId,
    string FlowBindingSnapshotId,
    Guid FlowId,
    ProcessStart ProcessStart,
    IReadOnlyDictionary<string, string> MaterialEvidence);
