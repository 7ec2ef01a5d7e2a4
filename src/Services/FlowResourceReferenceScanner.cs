/*
 * Finds and rewrites resource references inside flow node parameters by walking each parameter
 * value recursively. Values are matched by type: ResourceValue and ResourceRef directly, JObject
 * nodes tagged with "$kind" "Resource", strings holding serialized JSON by parsing them, and
 * dictionaries, lists, other enumerables and plain objects by reflection. Scan records each hit
 * with a dotted path built during the walk. RebindResourceReferences runs a parallel walk that
 * edits values in place or hands a new value back to its container to store.
 * FindMissingExternalReferences builds on Scan and an IResourceCatalog to group references the
 * catalog does not know.
 */
using System.Collections;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Abstractions.Values;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Services;

/// <summary>
/// One reference found by Scan; Location is the path to the value holding it, such as
/// Nodes[&lt;node id&gt;].Parameters.target[0].
/// </summary>
public sealed record FlowResourceReference(ResourceRef Resource, string Location);
/// <summary>
/// A distinct resource together with every location where it appears, in the order Scan found them.
/// </summary>
public sealed record FlowResourceReferenceScanItem(ResourceRef Resource, List<string> Locations);

/// <summary>
/// Reflection/JObject 안까지 스캔하여 Flow의 리소스 참조를 전부 찾는다.
/// </summary>
public sealed class FlowResourceReferenceScanner
{
    /// <summary>
    /// Strings longer than 1,048,576 characters are never parsed as JSON, which bounds the cost of
    /// parsing arbitrary parameter text.
    /// </summary>
    private const int MaxJsonStringLength = 1024 * 1024;

    public IReadOnlyList<FlowResourceReference> Scan(FlowDef flow)
    {
        if (flow == null)
            throw new ArgumentNullException(nameof(flow));

        var results = new List<FlowResourceReference>();
        foreach (var node in flow.Nodes.Where(n => n != null))
        {
            foreach (var pair in node.Parameters.Where(pair => pair.Value != null))
            {
                // Each parameter gets its own visited set, so an object shared by two parameters
                // is reported under both; inside one parameter, a container reached twice is
                // walked once, which also stops cycles.
                var visited = new HashSet<object>(ReferenceEqualityComparer.Instance);
                ScanValue(pair.Value, $"Nodes[{node.Id:N}].Parameters.{pair.Key}", results, visited);
            }
        }

        return results;
    }

    /// <summary>
    /// 옛 ResourceRef -> 신 ResourceRef 치환. 모든 노드 파라미터를 순회하며 ResourceRef를 rebind한다.
    /// 값이 바뀐 파라미터의 수를 리턴한다.
    /// </summary>
    public int RebindResourceReferences(FlowDef flow, IReadOnlyDictionary<ResourceRef, ResourceRef> replacements)
    {
        if (flow == null)
            throw new ArgumentNullException(nameof(flow));
        if (replacements == null)
            throw new ArgumentNullException(nameof(replacements));
        if (replacements.Count == 0)
            return 0;

        int changedCount = 0;
        foreach (var node in flow.Nodes.Where(n => n != null))
        {
            // Keys are snapshotted so changed values can be written back into node.Parameters
            // while looping.
            foreach (var key in node.Parameters.Keys.ToArray())
            {
                var visited = new HashSet<object>(ReferenceEqualityComparer.Instance);
                if (RebindValue(node.Parameters[key], replacements, visited, out var rebound))
                {
                    node.Parameters[key] = rebound;
                    // Counts parameters whose value changed, not single references: a parameter
                    // holding three rebound references adds one.
                    changedCount++;
                }
            }
        }

        return changedCount;
    }

    private static void ScanValue(object? value, string location, List<FlowResourceReference> results, HashSet<object> visited)
    {
        // FlowVariable values are never walked, so resources inside them are not reported.
        if (value == null || value is FlowVariable)
            return;

        // These cases come before the generic branches because JObject, JArray and string are all
        // enumerable and would otherwise be walked token by token or character by character.
        switch (value)
        {
            case ResourceValue resourceValue:
                AddResource(resourceValue.Ref, location, results);
                return;
            case ResourceRef resourceRef:
                AddResource(resourceRef, location, results);
                return;
            case JObject obj:
                ScanJObject(obj, location, results, visited);
                return;
            case JArray array:
                ScanJArray(array, location, results, visited);
                return;
            case JValue jsonValue:
                // Only a string JValue can hold nested JSON; numbers, Guids and other scalars give
                // null here and are ignored.
                ScanJsonString(jsonValue.Value as string, location, results);
                return;
            case string text:
                ScanJsonString(text, location, results);
                return;
        }

        var type = value.GetType();
        // Terminal types stop before the visited check; any other instance is added to the
        // reference-based set, so reaching the same instance again ends here.
        if (IsTerminal(type) || !visited.Add(value))
            return;

        // Dictionaries are tested before IEnumerable so their values get [key] locations instead
        // of being walked as DictionaryEntry items.
        if (value is IDictionary dictionary)
        {
            ScanDictionary(dictionary, location, results, visited);
            return;
        }

        if (value is IEnumerable enumerable)
        {
            ScanEnumerable(enumerable, location, results, visited);
            return;
        }

        ScanObjectProperties(value, location, results, visited);
    }

    private static void ScanJObject(JObject obj, string location, List<FlowResourceReference> results, HashSet<object> visited)
    {
        if (!visited.Add(obj))
            return;

        // The object may itself be a resource, and its properties are still walked afterwards, so
        // resources nested under it are found as well.
        if (TryReadResource(obj, out var resource))
            AddResource(resource, location, results);

        foreach (var property in obj.Properties())
            ScanValue(property.Value, location + "." + property.Name, results, visited);
    }

    private static void ScanJArray(JArray array, string location, List<FlowResourceReference> results, HashSet<object> visited)
    {
        if (!visited.Add(array))
            return;

        for (int index = 0; index < array.Count; index++)
            ScanValue(array[index], $"{location}[{index}]", results, visited);
    }

    private static void ScanDictionary(IDictionary dictionary, string location, List<FlowResourceReference> results, HashSet<object> visited)
    {
        // The key appears through its ToString output, so a key left on parameter cond gives
        // Parameters.cond[left].
        foreach (DictionaryEntry entry in dictionary)
            ScanValue(entry.Value, $"{location}[{entry.Key}]", results, visited);
    }

    private static void ScanEnumerable(IEnumerable enumerable, string location, List<FlowResourceReference> results, HashSet<object> visited)
    {
        int index = 0;
        // The index counts every item, nulls included, so locations match enumeration positions.
        foreach (object? item in enumerable)
            ScanValue(item, $"{location}[{index++}]", results, visited);
    }

    private static void ScanObjectProperties(object value, string location, List<FlowResourceReference> results, HashSet<object> visited)
    {
        var properties = value.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
        foreach (var property in properties)
        {
            // Write-only properties and indexers are skipped, since GetValue with no index
            // arguments cannot read an indexer.
            if (!property.CanRead || property.GetIndexParameters().Length > 0)
                continue;

            ScanValue(property.GetValue(value), location + "." + property.Name, results, visited);
        }
    }

    private static void ScanJsonString(string? text, string location, List<FlowResourceReference> results)
    {
        if (!LooksLikeJson(text))
            return;

        try
        {
            // The parsed tree is new, so it gets a fresh visited set; paths inside it continue
            // from the string's own location, such as Parameters.payload.target.
            ScanValue(JToken.Parse(text!), location, results, new HashSet<object>(ReferenceEqualityComparer.Instance));
        }
        catch
        {
            // Ordinary strings and legacy non-JSON text are not resource containers.
        }
    }

    /// <summary>
    /// ScanValue와 같은 타입 분기로 값을 순회하며 치환 대상 ResourceRef를 교체한다.
    /// 두 메서드의 타입 분기(IsTerminal, LooksLikeJson 포함)는 함께 유지해야 한다.
    /// </summary>
    private static bool RebindValue(
        object? value,
        IReadOnlyDictionary<ResourceRef, ResourceRef> replacements,
        HashSet<object> visited,
        out object? rebound)
    {
        // Every false return leaves rebound equal to the input, so the caller keeps the original
        // value.
        rebound = value;
        if (value == null || value is FlowVariable)
            return false;

        switch (value)
        {
            case ResourceValue resourceValue:
                if (TryGetReplacement(resourceValue.Ref, replacements, out var replacement))
                {
                    // The ResourceValue is changed in place and returned as the same instance, so
                    // RebindObjectProperties sees no new instance and skips the setter.
                    resourceValue.Ref = replacement;
                    rebound = resourceValue;
                    return true;
                }
                return false;
            case ResourceRef resourceRef:
                if (TryGetReplacement(resourceRef, replacements, out replacement))
                {
                    // A ResourceRef is swapped as a whole, so the caller must store the returned
                    // value.
                    rebound = replacement;
                    return true;
                }
                return false;
            case JObject jObject:
                return RebindJObject(jObject, replacements, visited);
            case JArray jArray:
                return RebindJArray(jArray, replacements, visited);
            case JValue { Value: string json }:
                // A string JValue may hold serialized JSON, as in ScanValue; rewritten text comes
                // back as a new JValue for the container to store.
                if (!RebindJsonString(json, replacements, out var reboundJson))
                    return false;
                rebound = new JValue(reboundJson);
                return true;
            case string text:
                return RebindJsonString(text, replacements, out rebound);
        }

        var type = value.GetType();
        // Same order as ScanValue: terminal types stop, and each instance is visited once per
        // walk.
        if (IsTerminal(type) || !visited.Add(value))
            return false;

        if (value is IDictionary dictionary)
            return RebindDictionary(dictionary, replacements, visited);

        // IList comes before IEnumerable so a returned replacement can be written back by index.
        if (value is IList list)
            return RebindList(list, replacements, visited);

        if (value is IEnumerable enumerable)
            return RebindEnumerableObjects(enumerable, replacements, visited);

        return RebindObjectProperties(value, replacements, visited);
    }

    private static bool RebindJObject(JObject obj, IReadOnlyDictionary<ResourceRef, ResourceRef> replacements, HashSet<object> visited)
    {
        if (!visited.Add(obj))
            return false;

        bool changed = false;
        // A resource-shaped JObject is rewritten in place: kind gets the enum name, which
        // TryReadResource reads back ignoring case, and id gets replacement.Id.
        if (TryReadResource(obj, out var resource) && TryGetReplacement(resource, replacements, out var replacement))
        {
            obj["kind"] = replacement.Kind.ToString();
            obj["id"] = replacement.Id;
            changed = true;
        }

        // Properties are snapshotted because assigning property.Value replaces tokens inside this
        // same object during the loop.
        foreach (var property in obj.Properties().ToArray())
        {
            if (RebindJToken(property.Value, replacements, visited, out var reboundToken))
            {
                property.Value = reboundToken!;
                changed = true;
            }
        }

        return changed;
    }

    private static bool RebindJArray(JArray array, IReadOnlyDictionary<ResourceRef, ResourceRef> replacements, HashSet<object> visited)
    {
        if (!visited.Add(array))
            return false;

        bool changed = false;
        for (int index = 0; index < array.Count; index++)
        {
            if (RebindJToken(array[index], replacements, visited, out var reboundToken))
            {
                array[index] = reboundToken!;
                changed = true;
            }
        }

        return changed;
    }

    private static bool RebindJToken(
        JToken? token,
        IReadOnlyDictionary<ResourceRef, ResourceRef> replacements,
        HashSet<object> visited,
        out JToken? rebound)
    {
        rebound = token;
        if (!RebindValue(token, replacements, visited, out var reboundValue))
            return false;

        // Only a JToken can be stored back into a JSON container; any other result counts as no
        // change.
        if (reboundValue is JToken candidate)
        {
            rebound = candidate;
            return true;
        }

        return false;
    }

    private static bool RebindDictionary(IDictionary dictionary, IReadOnlyDictionary<ResourceRef, ResourceRef> replacements, HashSet<object> visited)
    {
        bool changed = false;
        var keys = dictionary.Keys.Cast<object>().ToArray();
        foreach (var key in keys)
        {
            if (RebindValue(dictionary[key], replacements, visited, out var reboundValue))
            {
                dictionary[key] = reboundValue;
                changed = true;
            }
        }

        return changed;
    }

    private static bool RebindList(IList list, IReadOnlyDictionary<ResourceRef, ResourceRef> replacements, HashSet<object> visited)
    {
        bool changed = false;
        for (int index = 0; index < list.Count; index++)
        {
            if (RebindValue(list[index], replacements, visited, out var reboundValue))
            {
                list[index] = reboundValue;
                changed = true;
            }
        }

        return changed;
    }

    private static bool RebindEnumerableObjects(IEnumerable enumerable, IReadOnlyDictionary<ResourceRef, ResourceRef> replacements, HashSet<object> visited)
    {
        bool changed = false;
        foreach (object? item in enumerable)
        {
            // Null items are skipped and returned replacements are discarded, so only edits made
            // inside an item, such as a ResourceValue's Ref, persist; any true result still marks
            // the collection changed.
            if (item != null && RebindValue(item, replacements, visited, out _))
                changed = true;
        }

        return changed;
    }

    private static bool RebindObjectProperties(object value, IReadOnlyDictionary<ResourceRef, ResourceRef> replacements, HashSet<object> visited)
    {
        bool changed = false;
        foreach (var property in value.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
        {
            if (!property.CanRead || property.GetIndexParameters().Length > 0)
                continue;

            var current = property.GetValue(value);
            if (!RebindValue(current, replacements, visited, out var rebound))
                continue;

            // The setter runs only when writable and a different instance came back; a changed
            // result still counts even when the property is read-only.
            if (property.CanWrite && !ReferenceEquals(current, rebound))
                property.SetValue(value, rebound);
            changed = true;
        }

        return changed;
    }

    private static bool RebindJsonString(
        string text,
        IReadOnlyDictionary<ResourceRef, ResourceRef> replacements,
        out object? rebound)
    {
        rebound = text;
        if (!LooksLikeJson(text))
            return false;

        try
        {
            // A parsed JObject or JArray is edited in place and comes back as the same token.
            if (!RebindValue(JToken.Parse(text), replacements, new HashSet<object>(ReferenceEqualityComparer.Instance), out var reboundToken))
                return false;

            if (reboundToken is JToken jToken)
            {
                // The edited tree is written out compactly, so the string's original whitespace
                // and indentation are not kept.
                rebound = jToken.ToString(Formatting.None);
                return true;
            }
        }
        catch
        {
            // Ordinary strings and legacy non-JSON text are preserved.
        }

        return false;
    }

    private static bool TryReadResource(JObject obj, out ResourceRef resource)
    {
        resource = default;
        // A JSON resource needs "$kind" equal to "Resource" ignoring case and a "kind" that
        // Enum.TryParse accepts ignoring case; a missing or null id becomes Guid.Empty.
        if (!string.Equals((string?)obj["$kind"], "Resource", StringComparison.OrdinalIgnoreCase))
            return false;

        if (!Enum.TryParse<ResourceKind>((string?)obj["kind"], true, out var kind))
            return false;

        resource = new ResourceRef(kind, (Guid?)obj["id"] ?? Guid.Empty);
        return true;
    }

    private static bool TryGetReplacement(ResourceRef resource, IReadOnlyDictionary<ResourceRef, ResourceRef> replacements, out ResourceRef replacement)
    {
        replacement = default;
        // Empty and Auto-kind references are never rebound, and a mapping to an empty target is
        // ignored; with a map {A → B}, only a reference the dictionary finds as A becomes B.
        return !resource.IsEmpty
            && resource.Kind != ResourceKind.Auto
            && replacements.TryGetValue(resource, out replacement)
            && !replacement.IsEmpty;
    }

    private static void AddResource(ResourceRef resource, string location, List<FlowResourceReference> results)
    {
        if (!resource.IsEmpty)
            results.Add(new FlowResourceReference(resource, location));
    }

    private static bool LooksLikeJson(string? text)
    {
        if (string.IsNullOrWhiteSpace(text) || text.Length > MaxJsonStringLength)
            return false;

        string trimmed = text.TrimStart();
        // Only text that starts with { or [ after leading whitespace is parsed, so bare JSON
        // scalars such as 42 stay plain strings.
        return trimmed.StartsWith('{') || trimmed.StartsWith('[');
    }

    private static bool IsTerminal(Type type)
    {
        // These types hold no resources. Boxed value types are never reference-equal, so the
        // visited set could not stop walks through properties like DateTime.Date, which returns
        // another DateTime each time.
        return type.IsPrimitive
            || type.IsEnum
            || type == typeof(decimal)
            || type == typeof(DateTime)
            || type == typeof(DateTimeOffset)
            || type == typeof(TimeSpan)
            || type == typeof(Guid);
    }

    public IReadOnlyList<FlowResourceReferenceScanItem> FindMissingExternalReferences(FlowDef flow, IResourceCatalog catalog)
    {
        if (flow == null)
            throw new ArgumentNullException(nameof(flow));
        if (catalog == null)
            throw new ArgumentNullException(nameof(catalog));

        var map = new Dictionary<ResourceRef, FlowResourceReferenceScanItem>();
        foreach (var item in Scan(flow))
        {
            // Empty and Auto-kind references are not checked against the catalog.
            if (item.Resource.IsEmpty || item.Resource.Kind == ResourceKind.Auto)
                continue;

            // The copy into a local lets it be passed with the in modifier, which requires a
            // variable.
            var resource = item.Resource;
            if (!catalog.Exists(in resource))
            {
                // Repeated hits for one missing resource merge into a single item, keeping
                // locations in scan order.
                if (map.TryGetValue(item.Resource, out var existing))
                    existing.Locations.Add(item.Location);
                else
                    map.Add(item.Resource, new FlowResourceReferenceScanItem(item.Resource, new List<string> { item.Location }));
            }
        }

        // Items are ordered by kind in enum order, then by Id.
        return map.Values.OrderBy(item => item.Resource.Kind).ThenBy(item => item.Resource.Id).ToList();
    }
}
