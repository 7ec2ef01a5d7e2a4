/*
 * Points at a node output port. A NodeId of Guid.Empty counts as empty and resolves to null
 * without touching the context.
 */
using System;
using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Abstractions.Metadata;
using BRAVANIA.Variable.Models;

namespace BRAVANIA.Flow.Abstractions.Values;

/// <summary>
/// 节点输出端口引用（仅 UI 设计图用，运行时自动解引用为 <c>__port/{NodeId}/{PortName}</c> 变量）。
/// </summary>
public sealed class NodeOutRef : ParamValue
{
    public Guid NodeId { get; set; }

    /// <summary>端口名称。如 <c>Out</c> / <c>Result</c> / <c>Success</c>。</summary>
    public string PortName { get; set; } = "Out";

    public override bool IsEmpty => NodeId == Guid.Empty;

    public override object? Resolve(IFlowContext context, VarType? expected = null)
    {
        if (IsEmpty) return null;
        var name = $"__port/{NodeId}/{PortName}";
        var value = context.GetVariable(name);
        // Conversion runs only when a value exists and a target type is given. For example, node n
        // with PortName Out reads __port/n/Out and returns it unconverted when expected is null.
        if (value is null || !expected.HasValue)
        {
            return value;
        }
        return context.ValueConverter.ConvertValue(expected.Value, value);
    }
}
