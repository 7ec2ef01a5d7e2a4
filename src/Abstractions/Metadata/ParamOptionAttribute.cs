/*
 * Repeatable property attribute that declares one fixed option per use. The two-argument
 * constructor chains to the value-only one and then sets Label.
 */
using System;

namespace BRAVANIA.Flow.Abstractions.Metadata;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
public sealed class ParamOptionAttribute : Attribute
{
    public string Value { get; }
    public string? Label { get; set; }
    public string? Icon { get; set; }
    public string? Description { get; set; }

    public ParamOptionAttribute(string value)
    {
        Value = value;
    }

    public ParamOptionAttribute(string value, string label) : this(value)
    {
        Label = label;
    }
}
