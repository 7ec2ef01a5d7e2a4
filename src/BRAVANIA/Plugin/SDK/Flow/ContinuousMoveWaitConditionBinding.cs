using Newtonsoft.Json;
using BRAVANIA.Flow.Abstractions.Values;

namespace BRAVANIA.Plugin.SDK.Flow;

/// <summary>
/// 연속 이동 대기 노드의 type-가변 조건 저장 계약.
/// </summary>
public sealed class ContinuousMoveWaitConditionBinding
{
    /// <summary>
    /// 대기 조건 모드.
    /// </summary>
    [JsonProperty("mode")]
    public string? Mode { get; set; }

    /// <summary>
    /// 대기 시간 파라미터.
    /// </summary>
    [JsonProperty("timeMs")]
    public ContinuousMoveWaitParameterBinding? TimeMs { get; set; }

    /// <summary>
    /// 감지할 디지털 입력 리소스 참조.
    /// </summary>
    [JsonProperty("di")]
    public ResourceValue? Di { get; set; }

    /// <summary>
    /// DI 기대값 파라미터.
    /// </summary>
    [JsonProperty("diExpectedValue")]
    public ContinuousMoveWaitParameterBinding? DiExpectedValue { get; set; }

    /// <summary>
    /// 감지할 디지털 출력 리소스 참조.
    /// </summary>
    [JsonProperty("do")]
    public ResourceValue? Do { get; set; }

    /// <summary>
    /// DO 기대값 파라미터.
    /// </summary>
    [JsonProperty("doExpectedValue")]
    public ContinuousMoveWaitParameterBinding? DoExpectedValue { get; set; }

    /// <summary>
    /// 비교 대기 왼쪽 값.
    /// </summary>
    [JsonProperty("left")]
    public ContinuousMoveWaitParameterBinding? Left { get; set; }

    /// <summary>
    /// 비교 대기 연산자.
    /// </summary>
    [JsonProperty("operator")]
    public string? Operator { get; set; }

    /// <summary>
    /// 비교 대기 오른쪽 값.
    /// </summary>
    [JsonProperty("right")]
    public ContinuousMoveWaitParameterBinding? Right { get; set; }
}

/// <summary>
/// 연속 이동 대기 조건 단일 바인딩.
/// </summary>
public sealed class ContinuousMoveWaitParameterBinding
{
    /// <summary>
    /// 바인딩 값의 출처.
    /// </summary>
    [JsonProperty("source")]
    public string? Source { get; set; }

    /// <summary>
    /// 바인딩 값.
    /// </summary>
    [JsonProperty("value")]
    public ParamValue? Value { get; set; }
}
