/*
 * Numeric bounds for a property editor, fixed by the constructor, with an adjustable Step that
 * defaults to 1.0 and an optional unit.
 */
using System;

namespace BRAVANIA.Flow.Abstractions.Metadata;

[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
public sealed class ParamRangeAttribute : Attribute
{
    public double Min { get; }
    public double Max { get; }
    public double Step { get; set; } = 1.0;
    public string? Unit { get; set; }

    public ParamRangeAttribute(double min, double max)
    {
        Min = min;
        Max = max;
    }
}
