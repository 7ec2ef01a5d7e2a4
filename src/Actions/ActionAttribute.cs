namespace BRAVANIA.Flow.Actions;

/// <summary>Marks a plugin method as an action.</summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
public sealed class ActionAttribute : Attribute
{
    /// <summary>
    /// Only one such attribute is allowed per method, and overriding methods inherit it.
    /// </summary>
    public ActionAttribute(string displayName) => DisplayName = displayName;
    public string DisplayName { get; }
}
