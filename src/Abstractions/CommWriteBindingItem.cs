/*
 * Holds one write binding for a communication node: function code, address, data type, encoding,
 * hex flag and delimiters, plus the value to send. Unlike the read binding it has no length or
 * wait option, and its target is replaced by a data source.
 */
using BRAVANIA.Flow.Abstractions.Metadata;
using BRAVANIA.Flow.Abstractions.Values;

namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// 写入绑定项：功能码 + 地址 + 参数 + 写入数据来源。
/// </summary>
public sealed class CommWriteBindingItem
{
    /// <summary>
    /// Defaults to 0x06 (decimal 6), not the read default of 0x03; ParamRange still limits it to 0
    /// to 255.
    /// </summary>
    [Param(Label = "功能码", Order = 0), ParamRange(0, 255)]
    public int FunctionCode { get; set; } = 0x06;

    [Param(Label = "地址", Order = 1)]
    public string Address { get; set; } = string.Empty;

    [Param(Label = "数据类型", Order = 2)]
    [ParamOption("String")]
    [ParamOption("Bool")]
    [ParamOption("Int")]
    [ParamOption("DInt")]
    [ParamOption("Real")]
    public string DataType { get; set; } = "String";

    [Param(Label = "编码", Order = 3)]
    [ParamOption("UTF8")]
    [ParamOption("ASCII")]
    [ParamOption("GB2312")]
    [ParamOption("Unicode")]
    [ParamOption("BigEndianUnicode")]
    [ParamOption("UTF32")]
    public string Encoding { get; set; } = "UTF8";

    [Param(Label = "十六进制", Order = 4)]
    public bool IsHex { get; set; }

    [Param(Label = "起始分隔符", Order = 5)]
    public string StartDelimiter { get; set; } = string.Empty;

    [Param(Label = "结束分隔符", Order = 6)]
    public string EndDelimiter { get; set; } = string.Empty;

    /// <summary>
    /// A Union parameter targeting string, so it can hold a fixed value or a variable; it starts as
    /// an empty string literal, never null.
    /// </summary>
    [Param(Label = "数据来源", Kind = ParamKind.Union, TargetType = typeof(string), Order = 7, Description = "发送/写入的值；可为固定值或变量")]
    public ParamValue Source { get; set; } = LiteralValue.OfString(string.Empty);
}
