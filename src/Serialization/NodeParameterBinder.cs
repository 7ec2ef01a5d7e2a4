/*
 * Moves node parameters between a node's CLR properties and the string-keyed Parameters dictionary
 * of its saved data, using the node-type descriptor from the metadata catalog to choose which
 * properties take part. Loading matches dictionary keys to descriptor parameters and converts each
 * raw value through a chain: ParamValue rebuild, structured JSON conversion, string collection
 * normalization, direct assignment, then enum parsing or Convert.ChangeType. Saving clears the
 * dictionary and writes every descriptor property back. NormalizeDictionary prepares a freshly
 * deserialized dictionary by rebuilding $kind objects and converting other JSON payloads to the
 * declared property type.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRAVANIA.Flow.Abstractions;
using BRAVANIA.Flow.Abstractions.Metadata;
using BRAVANIA.Flow.Abstractions.Values;
using BRAVANIA.Flow.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace BRAVANIA.Flow.Serialization;

/// <summary>
/// 节点参数双向绑定器.
/// 节点 C# 属性是单一事实源; LoadFromData / SaveToData 仅做 dict 一一映射 + 类型转换.
/// </summary>
public static class NodeParameterBinder
{
    /// <summary>
    /// 将 dict 中的参数值复制到节点的同名属性.
    /// </summary>
    public static void LoadFromData(IFlowNode node, FlowNodeData data, INodeMetadataCatalog catalog)
    {
       // An unknown node type leaves the node untouched.
       var descriptor = catalog.GetByNodeType(data.NodeType);
       if (descriptor == null)
       {
            return;
       }

       foreach (var kv in data.Parameters)
       {
            // Names must match exactly and case-sensitively; keys with no matching parameter are
            // skipped, so stale entries in saved data have no effect.
            var param = descriptor.Parameters.FirstOrDefault(x => x.Name == kv.Key);
            if (param == null)
            {
                continue;
            }

            AssignClrProperty(node, param, kv.Value);
        }
    }

    /// <summary>
    /// 反序列化后将脚本值规整为 ParamValue 或带类型集合, 以免搜索建议无法识别。
    /// </summary>
    public static void NormalizeDictionary(IDictionary<string, object> dict)
    {
        NormalizeDictionary(dict, null);
    }

    public static void NormalizeDictionary(IDictionary<string, object> dict, NodeDescriptor? descriptor)
    {
        // Keys are copied to an array because entries are replaced during the loop.
        foreach (var key in dict.Keys.ToArray())
        {
            var raw = dict[key];
            var param = descriptor?.Parameters.FirstOrDefault(item => item.Name == key);

            // $kind 节点内嵌 JSON 对象: 还原为 强类型 ParamValue,
            // 避免后续把 JObject({$kind:Resource,...}) 当字段值序列化。
            if (raw is JObject obj && obj["$kind"] != null)
            {
                // An unrecognized $kind yields null and the original JObject stays; either way,
                // structured conversion is not attempted on it.
                var converted = ParamValueJsonConverter.FromJObject(obj);
                if (converted != null)
                {
                    dict[key] = converted;
                }

                continue;
            }

            // 枚举/复合值是契约声明的类型。保存/加入层保留 JSON 载荷时，
            // 这里按属性类型转换，避免把对象字段名误判为可搜索的变量引用。
            if (raw is JToken jt && param != null && TryConvertStructured(jt, param.ClrType, out var structured))
            {
                // Without a descriptor, as in the single-argument overload, param is null and this
                // step does not run, so only $kind objects are rewritten.
                dict[key] = structured;
            }
        }
    }

    /// <summary>
    /// 节点 C# 属性 → dict.
    /// </summary>
    public static void SaveToData(IFlowNode node, FlowNodeData data, INodeMetadataCatalog catalog)
    {
        var descriptor = catalog.GetByNodeType(node.NodeType);
        if (descriptor == null)
        {
            return;
        }

        // Clearing first drops any key that is not a descriptor parameter, including entries that
        // were loaded earlier.
        data.Parameters.Clear();

        foreach (var p in descriptor.Parameters)
        {
            // Values are stored as the property returns them, such as ParamValue instances, lists
            // or enums, without conversion.
            data.Parameters[p.Name] = p.Property.GetValue(node);
        }
    }

    /// <summary>
    /// A shared serializer that includes the ParamValue converter, so $kind objects nested inside
    /// structured values are rebuilt as well.
    /// </summary>
    private static readonly JsonSerializer ParameterSerializer = JsonSerializer.Create(new JsonSerializerSettings
    {
        Converters = { new ParamValueJsonConverter() }
    });

    private static void AssignClrProperty(IFlowNode node, ParamDescriptor p, object? raw)
    {
       if (raw == null)
       {
            // 可空引用属性允许 null; 不可空值类型保持节点默认值
            if (p.Property.PropertyType.IsValueType && Nullable.GetUnderlyingType(p.Property.PropertyType) == null)
            {
                // 跳过; 保持节点默认值
            }
            else
            {
                // Null is written to reference and Nullable<T> properties; for non-nullable value
                // types the node keeps its default.
                p.Property.SetValue(node, null);
            }

            return;
       }

       var propType = p.Property.PropertyType;

       // A ParamValue-typed property accepts only a ParamValue or a $kind JObject; anything else,
       // such as a bare number, sets it to null.
       if (typeof(ParamValue).IsAssignableFrom(propType))
       {
            ParamValue? pv = raw switch
            {
                ParamValue existing => existing,
                JObject jo   => ParamValueJsonConverter.FromJObject(jo),
                _            => null
            };
            p.Property.SetValue(node, pv);
            return;
       }

       // Handles JSON for complex types; TryConvertStructured refuses strings, primitives, enums
       // and decimal, so those fall through to the later steps.
       if (raw is JToken structuredToken && TryConvertStructured(structuredToken, propType, out var structured))
       {
            p.Property.SetValue(node, structured);
            return;
       }

       // Collections are tried before the plain type check, so a comma-separated string aimed at a
       // string[] property is split instead of rejected.
       if (TryAssignCollection(node, p, raw))
       {
            return;
       }

       if (propType.IsInstanceOfType(raw))
       {
            p.Property.SetValue(node, raw);
            return;
       }

       try
       {
            var targetType = Nullable.GetUnderlyingType(propType) ?? propType;
            if (targetType.IsEnum)
            {
                // Enum names parse case-insensitively, and Enum.Parse also accepts a numeric
                // string such as "2" as the underlying value.
                var enumValue = Enum.Parse(targetType, raw.ToString()!, ignoreCase: true);
                p.Property.SetValue(node, enumValue);
                return;
            }

            // For example, a long 60 read from JSON becomes int 60 for an int property, and
            // invariant culture makes "1.5" parse the same everywhere; any failure, including
            // overflow, is swallowed below and the default stays.
            var converted = Convert.ChangeType(raw, targetType, CultureInfo.InvariantCulture);
            p.Property.SetValue(node, converted);
       }
       catch
       {
            // 兜底: 保留节点默认值
       }
    }

    /// <summary>
    /// 主 JSON、模板和变量库共享同一套复合值转换契约。
    /// </summary>
    private static bool TryConvertStructured(JToken token, Type targetType, out object? value)
    {
        value = null;
        // Simple types return false so that enum parsing and Convert.ChangeType handle them
        // instead.
        if (targetType == typeof(string) || targetType.IsPrimitive || targetType.IsEnum || targetType == typeof(decimal))
        {
            return false;
        }

        try
        {
            value = token.ToObject(targetType, ParameterSerializer);
            // A JSON null converts to null and counts as no match.
            return value != null;
        }
        catch (JsonException)
        {
            return false;
       }
    }

    /// <summary>
    /// 为导入集合类参数提供强类型目标。脚本中重复传入、逗号/分号/竖线分隔都会归一化为字符串集合，
    /// 格式非法时保留原值，避免误吞更有诊断信息的上层错误。
    /// </summary>
    private static bool TryAssignCollection(IFlowNode node, ParamDescriptor p, object? raw)
    {
        var targetType = p.Property.PropertyType;
        // Almost any string or sequence normalizes successfully, so the outcome rests on the
        // property type checks below.
        if (!TryNormalizeStringCollection(raw, out var values))
        {
            return false;
        }

        if (targetType == typeof(string[]))
        {
            p.Property.SetValue(node, values.ToArray());
            return true;
        }

        if (targetType == typeof(List<string>))
        {
            // The same List instance is assigned for List, IList and IReadOnlyList targets.
            p.Property.SetValue(node, values);
            return true;
        }

        if (targetType == typeof(IReadOnlyList<string>) || targetType == typeof(IList<string>))
        {
            p.Property.SetValue(node, values);
            return true;
        }

        if (targetType.IsArray && targetType.GetElementType() == typeof(string))
        {
            p.Property.SetValue(node, values.ToArray());
            return true;
        }

        // Other targets, including a plain string property, return false so the later steps in
        // AssignClrProperty can try them.
        return false;
    }

    private static bool TryNormalizeStringCollection(object? raw, out List<string> values)
    {
        values = new List<string>();
        switch (raw)
        {
            // A single string splits on comma, semicolon or pipe, with entries trimmed and empty
            // ones dropped: "A, B;;C|" gives A, B and C.
            case string text:
                values.AddRange(text.Split(new[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
                return true;
            case IEnumerable<string> items:
                values.AddRange(items.Where(v => !string.IsNullOrWhiteSpace(v)).Select(v => v.Trim()));
                return true;
            // JArray is matched before the general sequence case; each token's text is trimmed and
            // blank tokens are skipped.
            case JArray array:
                values.AddRange(array.Select(token => token?.ToString()?.Trim()).Where(v => !string.IsNullOrWhiteSpace(v))!);
                return true;
            // Any other sequence, such as an object array, contributes the trimmed ToString of
            // each non-blank item.
            case IEnumerable items when raw is not string:
                foreach (var item in items)
                {
                    var text = item?.ToString()?.Trim();
                    if (!string.IsNullOrWhiteSpace(text))
                    {
                        values.Add(text);
                    }
                }
                return true;
        }

        // Scalars such as numbers are not collections and return false.
        return false;
    }
}
