/*
 * Reads and writes ParamValue objects as JSON objects tagged with a $kind field, using one shape
 * per subtype. Literal carries a type name and a value, NodeOut a node id and a port, Resource a
 * resource kind and an id, and Expr an expression text. Writing outputs empty values as null and
 * throws for unknown subtypes. Reading goes through FromJObject, which NodeParameterBinder also
 * calls directly, and fills defaults for missing fields instead of failing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Abstractions.Values;
using BRAVANIA.Variable.Models;
using System;

namespace BRAVANIA.Flow.Serialization;

/// <summary>
/// <see cref="ParamValue"/> 的 $kind 鉴别字段 JSON 转换器。
/// 序列化时输出 {"$kind":"Literal","type":"Int","value":60}; 反序列化时按 $kind 路由到具体子类。
/// 用于强类型节点属性的磁盘落地。
/// </summary>
public sealed class ParamValueJsonConverter : JsonConverter
{
    /// <summary>
    /// Matches ParamValue and all its subclasses, so properties declared as a specific subtype also
    /// use this converter.
    /// </summary>
    public override bool CanConvert(Type objectType) =>
        typeof(ParamValue).IsAssignableFrom(objectType);

    public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
    {
       // Empty values become JSON null, so they read back as null and not as an empty ParamValue.
       if (value == null || value is ParamValue { IsEmpty: true })
       {
            writer.WriteNull();
            return;
       }

       writer.WriteStartObject();
       switch (value)
       {
            case LiteralValue lit:
                writer.WritePropertyName("$kind");
                writer.WriteValue("Literal");
                writer.WritePropertyName("type");
                writer.WriteValue(lit.Type.ToString());
                writer.WritePropertyName("value");
                // Written through the outer serializer, so the value is not limited to scalars.
                serializer.Serialize(writer, lit.Value);
                break;
                case NodeOutRef no:
                writer.WritePropertyName("$kind");
                writer.WriteValue("NodeOut");
                writer.WritePropertyName("nodeId");
                writer.WriteValue(no.NodeId);
                writer.WritePropertyName("port");
                writer.WriteValue(no.PortName);
                break;
                case ResourceValue rv:
                writer.WritePropertyName("$kind");
                writer.WriteValue("Resource");
                writer.WritePropertyName("kind");
                writer.WriteValue(rv.Ref.Kind.ToString());
                writer.WritePropertyName("id");
                writer.WriteValue(rv.Ref.Id);
                break;
                case ExpressionValue ev:
                writer.WritePropertyName("$kind");
                writer.WriteValue("Expr");
                writer.WritePropertyName("text");
                writer.WriteValue(ev.Text);
                break;
            default:
                // Unknown subtypes throw instead of writing an object that FromJObject could not
                // route.
                throw new JsonSerializationException(
                    $"不支持的 ParamValue 子类型: {value.GetType().Name}");
       }

       writer.WriteEndObject();
    }

    public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
    {
       if (reader.TokenType == JsonToken.Null)
       {
            return null;
       }

       // The whole object is loaded so FromJObject can read fields in any order; an unknown $kind
       // gives null.
       var obj = JObject.Load(reader);
       return FromJObject(obj);
    }

    /// <summary>
    /// 按 $kind 鉴别字段把 JObject 还原为强类型 ParamValue。
    /// 反序列化链路(ReadJson) 和节点参数规整链路(<see cref="NodeParameterBinder.NormalizeDictionary(System.Collections.Generic.IDictionary{string,object})"/>) 共用同一份实现。
    /// </summary>
    public static ParamValue? FromJObject(JObject obj)
    {
       var kind = (string?)obj["$kind"];
       // A missing or empty $kind means the object is not a tagged ParamValue, and the caller gets
       // null.
       if (string.IsNullOrEmpty(kind))
       {
            return null;
       }

       switch (kind)
       {
            case "Literal":
            {
                var typeStr = (string?)obj["type"] ?? VarType.String.ToString();
                // A missing or unrecognized type name falls back to String.
                var varType = Enum.TryParse<VarType>(typeStr, ignoreCase: true, out var t) ? t : VarType.String;
                var jt = obj["value"];
                // JSON integers arrive as long and floats as double, while arrays and objects stay
                // as JTokens; for example, {"type":"Int","value":60} reads 60 as a long and then
                // passes it to VariableValueConverter with Int.
                object? val = jt?.Type switch
                {
                    JTokenType.Integer => jt.ToObject<long>(),
                    JTokenType.Float   => jt.ToObject<double>(),
                    JTokenType.Boolean => jt.ToObject<bool>(),
                    JTokenType.String  => jt.ToObject<string>(),
                    JTokenType.Null    => null,
                    _                  => jt
                };
                // Literal 记录内的值再经过 VariableValueConverter 对齐到 type 声明类型,
                // 避免读回后原始 JToken/long 与声明类型不一致。
                var converted = val == null ? null : VariableValueConverter.ConvertValue(varType, val);
                return new LiteralValue { Type = varType, Value = converted };
            }
            case "NodeOut":
                // Missing fields become Guid.Empty and port Out, the same name as the base node's
                // default output.
                return new NodeOutRef
                {
                    NodeId   = (Guid?)obj["nodeId"] ?? Guid.Empty,
                    PortName = (string?)obj["port"] ?? "Out"
                };
            case "Resource":
            {
                var kindStr = (string?)obj["kind"] ?? string.Empty;
                // An unknown resource kind maps to ResourceKind.Unknown so the read does not fail.
                var k = Enum.TryParse<ResourceKind>(kindStr, ignoreCase: true, out var rk)
                    ? rk
                    : ResourceKind.Unknown;
                return new ResourceValue
                {
                    Ref = new ResourceRef(k, (Guid?)obj["id"] ?? Guid.Empty)
                };
            }
            case "Expr":
                return new ExpressionValue
                {
                    Text = (string?)obj["text"] ?? string.Empty
                };
            default:
                // Unrecognized tags return null, which NormalizeDictionary handles by leaving the
                // JObject in place.
                return null;
       }
    }
}
