/*
 * Converts a ContinuousMoveWaitConditionBinding to and from JSON text with Newtonsoft.Json,
 * sharing one settings object so ParamValue fields follow ParamValueJsonConverter in both
 * directions.
 */
using Newtonsoft.Json;
using BRAVANIA.Flow.Serialization;

namespace BRAVANIA.Plugin.SDK.Flow;

/// <summary>
/// ContinuousMoveWaitConditionBinding 직렬화 codec.
/// 값은 ParamValueJsonConverter 규칙으로 직렬화한다.
/// </summary>
public static class ContinuousMoveWaitConditionCodec
{
    private static readonly JsonSerializerSettings Settings = new()
    {
        Converters = { new ParamValueJsonConverter() },
    };

    public static string Serialize(
        ContinuousMoveWaitConditionBinding binding,
        Formatting formatting = Formatting.None)
    {
        ArgumentNullException.ThrowIfNull(binding);
        return JsonConvert.SerializeObject(binding, formatting, Settings);
    }

    public static ContinuousMoveWaitConditionBinding? Deserialize(string json)
    {
        // Null, empty or whitespace-only input throws before parsing, but the JSON literal null
        // still deserializes to a null result.
        ArgumentException.ThrowIfNullOrWhiteSpace(json);
        return JsonConvert.DeserializeObject<ContinuousMoveWaitConditionBinding>(json, Settings);
    }
}
