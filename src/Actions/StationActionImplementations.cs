/*
 * Process-wide registry that maps station keys to implementation objects, with keys compared
 * case-insensitively; Register adds or replaces an entry, Find returns null when none exists, and
 * Clear empties the registry.
 */
namespace BRAVANIA.Flow.Actions;

public static class StationActionImplementations
{
    private static readonly Dictionary<string, object> Implementations =
        new(StringComparer.OrdinalIgnoreCase);

    public static void Register(string stationKey, object implementation)
    {
        // Keys that are null, empty or whitespace only are rejected, so such a key can never be
        // stored or later found.
        if (string.IsNullOrWhiteSpace(stationKey))
            throw new ArgumentException("工站键不能为空。", nameof(stationKey));

        ArgumentNullException.ThrowIfNull(implementation);
        // The dictionary itself is the lock object, so registration, lookup and clearing never
        // overlap across threads.
        lock (Implementations)
            Implementations[stationKey] = implementation;
    }

    public static object? Find(string stationKey)
    {
        lock (Implementations)
            return Implementations.TryGetValue(stationKey, out var implementation) ? implementation : null;
    }

    public static void Clear()
    {
        lock (Implementations)
            Implementations.Clear();
    }
}
