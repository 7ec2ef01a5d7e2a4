/*
 * Holds one PLC read binding: function code, address, data type, length and the variable that
 * receives the value. Its attributes give editor labels, order, options and bounds.
 */
using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Abstractions.Metadata;
using BRAVANIA.Flow.Abstractions.Values;

namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// 读取绑定项：功能码 + 地址 + 数据类型 + 长度 + 目标变量。
/// </summary>
public sealed class PlcReadBindingItem
{
    /// <summary>
    /// Defaults to 0x03 (decimal 3), limited to 0 to 255.
    /// </summary>
    [Param(Label = "功能码", Order = 0), ParamRange(0, 255)]
    public int FunctionCode { get; set; } = 0x03;

    [Param(Label = "地址", Order = 1)]
    public string Address { get; set; } = string.Empty;

    [Param(Label = "数据类型", Order = 2)]
    [ParamOption("Bool")]
    [ParamOption("Int")]
    [ParamOption("DInt")]
    [ParamOption("Real")]
    [ParamOption("String")]
    public string DataType { get; set; } = "Int";

    /// <summary>
    /// Defaults to 1 and is bounded 1 to 65535, narrower than the communication read's upper bound
    /// of 1048576.
    /// </summary>
    [Param(Label = "长度", Order = 3), ParamRange(1, 65535)]
    public int Length { get; set; } = 1;

    /// <summary>
    /// Starts as ResourceValue.Empty; flow or global variables are allowed.
    /// </summary>
    [Param(Label = "写入变量", Kind = ParamKind.Resource, Resource = ResourceKind.Variable, Order = 4, Description = "读取结果写入的变量；可选流程变量或全局变量")]
    public ResourceValue Target { get; set; } = ResourceValue.Empty;
}
