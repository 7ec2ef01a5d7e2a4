/*
 * A named, typed node port with a required flag and a mutable Value.
 */
using System;

namespace BRAVANIA.Flow.Abstractions
{
    public interface IFlowPort
    {
        string Name { get; }
        Type DataType { get; }
        bool IsRequired { get; }
        object? Value { get; set; }
    }
}
