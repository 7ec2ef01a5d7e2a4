namespace BRAVANIA.Flow.Models;

/// <summary>
/// Flow 실행 결과
/// </summary>
public class FlowResult
{
    /// <summary>
    /// 성공 여부
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// 결과 메시지
    /// </summary>
    public string Message { get; set; } = string.Empty;

    /// <summary>
    /// 반환 값 (성공 시)
    /// </summary>
    public Dictionary<string, object?> Outputs { get; set; } = new();

    /// <summary>
    /// 오류 메시지 (실패 시)
    /// </summary>
    public string? Error { get; set; }

    /// <summary>
    /// 실행 소요 시간 (밀리초)
    /// </summary>
    public double ElapsedMs { get; set; }

    /// <summary>
    /// 성공 결과 생성
    /// </summary>
    public static FlowResult Ok(string? message = null) => new()
    {
        Success = true,
        Message = message ?? FlowUiDefaults.SuccessMessage
    };

    /// <summary>
    /// 실패 결과 생성
    /// </summary>
    public static FlowResult Fail(string error) => new()
    {
        Success = false,
        Error = error,
        Message = FlowUiDefaults.FailureMessage
    };
}

/// <summary>
/// Flow 노드 실행 결과
/// </summary>
public class FlowNodeResult
{
    /// <summary>
    /// 성공 여부
    /// </summary>
    public bool Success { get; set; }

    /// <summary>
    /// 다음 실행할 출력 포트 이름
    /// </summary>
    public string NextPortName { get; set; } = "Out";

    /// <summary>
    /// 출력 값
    /// </summary>
    public object? Output { get; set; }

    /// <summary>
    /// 메시지 (로그용)
    /// </summary>
    public string Message { get; set; } = string.Empty;

    /// <summary>
    /// 실패한 노드의 오류 텍스트
    /// </summary>
    public string? ErrorMessage { get; set; }

    /// <summary>
    /// 실패 사유 코드 (예: Cancelled, Timeout, VariableReadFailed, ConditionEvaluationFailed). 성공 시 null.
    /// </summary>
    public string? ReasonCode { get; set; }

    /// <summary>
    /// 실패 시 원본 예외 (로그/UI 표시용). 성공 시 null.
    /// </summary>
    public Exception? Exception { get; set; }

    /// <summary>
    /// 실행 시간 (밀리초)
    /// </summary>
    public double ElapsedMs { get; set; }

    /// <summary>
    /// 플로우 종료 여부 (End 노드)
    /// </summary>
    public bool IsFlowEnd { get; set; }

    /// <summary>
    /// 현재 사이클 재시작 여부 (Loop 리셋 등)
    /// </summary>
    public bool IsRestart { get; set; }

    /// <summary>
    /// 루프 탈출 여부 (LoopBreak 노드)
    /// </summary>
    public bool IsLoopBreak { get; set; }

    /// <summary>
    /// 루프 건너뜀 여부 (LoopContinue 노드)
    /// </summary>
    public bool IsLoopContinue { get; set; }

    /// <summary>
    /// 대기 상태 여부 (UI 상호작용 대기 중)
    /// </summary>
    public bool IsWaiting { get; set; }

    /// <summary>
    /// 병렬 실행 가능한 여러 포트가 있는지 여부 (분기 노드용)
    /// </summary>
    public bool IsParallel { get; set; }

    /// <summary>
    /// 병렬로 실행할 출력 포트 이름 목록
    /// </summary>
    public List<string>? ParallelPorts { get; set; }

    /// <summary>
    /// 성공 결과
    /// </summary>
    public static FlowNodeResult Ok(string outputPort = "Out") => new()
    {
        Success = true,
        NextPortName = outputPort
    };

    /// <summary>
    /// 실패 결과 (코드/메시지/예외 포함). 성공 시 사용하지 않는다.
    /// </summary>
    public static FlowNodeResult Fail(string reasonCode, string error, Exception? exception = null) => new()
    {
        Success = false,
        ReasonCode = reasonCode,
        ErrorMessage = error,
        Exception = exception,
        NextPortName = "Fail"
    };
}

/// <summary>
/// 노드 검증 결과
/// </summary>
public class FlowValidationResult
{
    /// <summary>
    /// 유효 여부
    /// </summary>
    public bool IsValid { get; set; } = true;

    /// <summary>
    /// 오류 목록
    /// </summary>
    public List<string> Errors { get; set; } = new();

    /// <summary>
    /// 경고 목록
    /// </summary>
    public List<string> Warnings { get; set; } = new();

    /// <summary>
    /// 유효한 결과
    /// </summary>
    public static FlowValidationResult Valid() => new() { IsValid = true };

    /// <summary>
    /// 무효한 결과
    /// </summary>
    public static FlowValidationResult Invalid(string error) => new()
    {
        IsValid = false,
        Errors = new List<string> { error }
    };
}

/// <summary>
/// 노드 실행 이벤트 데이터
/// </summary>
public class FlowNodeEventArgs
{
    /// <summary>
    /// 노드 ID
    /// </summary>
    public Guid NodeId { get; set; }

    /// <summary>
    /// Flow 이름
    /// </summary>
    public string FlowName { get; set; } = string.Empty;

    /// <summary>
    /// 노드 이름
    /// </summary>
    public string NodeName { get; set; } = string.Empty;

    /// <summary>
    /// 노드 타입
    /// </summary>
    public string NodeType { get; set; } = string.Empty;

    /// <summary>
    /// 실행 결과
    /// </summary>
    public FlowNodeResult? Result { get; set; }

    /// <summary>
    /// 실행 시간 (ms)
    /// </summary>
    public long ElapsedMs { get; set; }

    /// <summary>
    /// 현재 실행 컨텍스트의 전체 변수 상태
    /// </summary>
    public IReadOnlyDictionary<string, object?>? Variables { get; set; }
}

/// <summary>
/// 노드 Heartbeat 데이터 (Process.Delay 경과 알림)
/// </summary>
public class FlowNodeProgressArgs
{
    /// <summary>
    /// Identifies the node whose wait is being reported.
    /// </summary>
    public Guid NodeId { get; set; }
    public string FlowName { get; set; } = string.Empty;
    public string NodeName { get; set; } = string.Empty;

    /// <summary>
    /// 0.0 ~ 1.0 진행률.
    /// </summary>
    public double Progress { get; set; }

    /// <summary>
    /// Time passed so far, used with TotalMs to form Progress in duration mode.
    /// </summary>
    public long ElapsedMs { get; set; }

    /// <summary>
    /// 전체 시간 (Duration 모드일 때만 유효). 0이면 조건 모드.
    /// </summary>
    public long TotalMs { get; set; }

    /// <summary>
    /// 상태 텍스트 (예: "2.5s / 30.0s", "MV 리셋 대기 중...").
    /// </summary>
    public string? Message { get; set; }
}

/// <summary>
/// 노드 실패 상세 (로그/UI용)
/// </summary>
public class FlowNodeFailureDetail
{
    /// <summary>
    /// Snapshot of one failed node, kept apart from FlowNodeResult so it can be logged after the
    /// run.
    /// </summary>
    public Guid NodeId { get; set; }
    public string FlowName { get; set; } = string.Empty;
    public string NodeName { get; set; } = string.Empty;
    public string NodeType { get; set; } = string.Empty;
    public string? ReasonCode { get; set; }
    public string Message { get; set; } = string.Empty;
    public Exception? Exception { get; set; }
    /// <summary>
    /// Defaults to creation time, so set it explicitly if the detail is built later than the
    /// failure.
    /// </summary>
    public DateTime TimestampUtc { get; set; } = DateTime.UtcNow;
}

/// <summary>
/// 사이클 재시작 요청 이벤트 데이터 (Flow.End 재시작 신호)
/// </summary>
public class FlowCycleRestartEventArgs
{
    /// <summary>
    /// Names the flow and the node where the restarted cycle begins.
    /// </summary>
    public Guid FlowId { get; set; }
    public string FlowName { get; set; } = string.Empty;
    public Guid StartNodeId { get; set; }
}
