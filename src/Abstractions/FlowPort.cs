/*
 * Describes a node port by its name, data type and whether it must be connected, all fixed at
 * construction, plus a settable Value slot for data passing through the port.
 */
using System;

namespace BRAVANIA.Flow.Abstractions;

/// <summary>流程端口实现</summary>
public class FlowPort : IFlowPort
{
    /// <summary>端口名称</summary>
    public string Name { get; }
    /// <summary>端口数据类型</summary>
    public Type DataType { get; }
    /// <summary>是否必需连接</summary>
    public bool IsRequired { get; }
    /// <summary>端口数据值</summary>
    public object? Value { get; set; }

    /// <summary>构造流程端口</summary>
    /// <param name="name">端口名称</param>
    /// <param name="dataType">数据类型</param>
    /// <param name="isRequired">是否必需连接</param>
    public FlowPort(string name, Type dataType, bool isRequired = false)
    {
       Name = name;
       DataType = dataType;
       IsRequired = isRequired;
    }
}
