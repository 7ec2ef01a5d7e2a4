using System.Text.Json;

namespace BRAVANIA.Flow.Models;

using BRAVANIA.Core.Resources;
using BRAVANIA.Equipment.Operation;

/// <summary>
/// Flow 실행 요청.
/// Inputs는 InputMap에 주입되는 외부 입력 값. IsBatch = FlowIds가 비어 있지 않음 — 단일 Flow 실행은 FlowId만 사용, 배치는 FlowIds를 사용.
/// </summary>
public sealed record FlowRunRequest
{
    /// <summary>대상 프로젝트 ID.</summary>
    public Guid? ProjectId { get; init; }

    /// <summary>
    /// Single runs read FlowId; when FlowIds holds any item, IsBatch is true and FlowIds is used
    /// instead.
    /// </summary>
    public string? ProjectVersion { get; init; }
    public Guid FlowId { get; init; }
    public IReadOnlyList<Guid>? FlowIds { get; init; }
    public Guid? RunId { get; init; }
    /// <summary>
    /// Input keys match ignoring case by default; a caller-supplied dictionary keeps its own
    /// comparer.
    /// </summary>
    public IReadOnlyDictionary<string, object?> Inputs { get; init; } = new Dictionary<string, object?>(StringComparer.OrdinalIgnoreCase);
    public FlowBatchExecutionMode BatchMode { get; init; } = FlowBatchExecutionMode.Sequential;
    public Guid? StartNodeId { get; init; }

    /// <summary>
    /// An empty list counts as not a batch, the same as null.
    /// </summary>
    public bool IsBatch => FlowIds is { Count: > 0 };

    /// <summary>실행 모드.</summary>
    public FlowRunMode Mode { get; init; } = FlowRunMode.Normal;

    /// <summary>이 실행이 소속된 장비.</summary>
    public ResourceRef? EquipmentRef { get; init; }

    /// <summary>장비 Operation 소유 출처.</summary>
    public EquipmentOperationSource? OperationOwner { get; init; }

    /// <summary>출처가 발급한 핸들.</summary>
    public OperationHandle? OperationHandle { get; init; }
}
