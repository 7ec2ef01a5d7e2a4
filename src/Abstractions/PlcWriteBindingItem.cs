/*
 * One PLC write entry edited through Param metadata. It has a function code limited to 0–255, an
 * address, a data type from five fixed options, a length limited to 1–65535, and a value source.
 */
using BRAVANIA.Flow.Abstractions.Metadata;
using BRAVANIA.Flow.Abstractions.Values;

namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// 单条 PLC 写入绑定（供流程节点属性编辑器使用）。
/// </summary>
public sealed class PlcWriteBindingItem
{
    [Param(Label = "功能码", Order = 0)]
    [ParamRange(0, 255)]
    public int FunctionCode { get; set; } = 6;

    [Param(Label = "地址", Order = 1)]
    public string Address { get; set; } = string.Empty;

    [Param(Label = "数据类型", Order = 2)]
    [ParamOption("Bool")]
    [ParamOption("Int")]
    [ParamOption("DInt")]
    [ParamOption("Real")]
    [ParamOption("String")]
    public string DataType { get; set; } = "Int";

    [Param(Label = "长度", Order = 3)]
    [ParamRange(1, 65535)]
    public int Length { get; set; } = 1;

    /// <summary>
    /// Defaults to an empty string literal, whose IsEmpty is false because Value is not null;
    /// ParamValue.None would report empty.
    /// </summary>
    [Param(Label = "数据来源", Order = 4, Kind = ParamKind.Union, TargetType = typeof(string),
           Description = "写入 PLC 的值；可为固定值或变量")]
    public ParamValue Source { get; set; } = LiteralValue.OfString(string.Empty);
}
