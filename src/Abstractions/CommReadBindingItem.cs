/*
 * Holds one read binding for a communication node: how to fetch the data (function code, address,
 * type, length, encoding, hex flag, delimiters, wait mode) and which variable receives the result.
 * The Param, ParamRange and ParamOption attributes give each property its label, display order,
 * allowed options or numeric bounds.
 */
using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Abstractions.Metadata;
using BRAVANIA.Flow.Abstractions.Values;

namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// 读取绑定项：功能码 + 地址 + 参数 + 结果写入目标。
/// </summary>
public sealed class CommReadBindingItem
{
    /// <summary>
    /// Defaults to 0x03 (decimal 3); ParamRange keeps it within one byte, 0 to 255.
    /// </summary>
    [Param(Label = "功能码", Order = 0), ParamRange(0, 255)]
    public int FunctionCode { get; set; } = 0x03;

    [Param(Label = "地址", Order = 1)]
    public string Address { get; set; } = string.Empty;

    [Param(Label = "数据类型", Order = 2)]
    [ParamOption("String")]
    [ParamOption("Bool")]
    [ParamOption("Int")]
    [ParamOption("DInt")]
    [ParamOption("Real")]
    public string DataType { get; set; } = "String";

    /// <summary>
    /// Defaults to 1024; ParamRange allows 1 up to 1048576, which is 1024 × 1024.
    /// </summary>
    [Param(Label = "长度", Order = 3), ParamRange(1, 1048576)]
    public int Length { get; set; } = 1024;

    [Param(Label = "编码", Order = 4)]
    [ParamOption("UTF8")]
    [ParamOption("ASCII")]
    [ParamOption("GB2312")]
    [ParamOption("Unicode")]
    [ParamOption("BigEndianUnicode")]
    [ParamOption("UTF32")]
    public string Encoding { get; set; } = "UTF8";

    [Param(Label = "十六进制", Order = 5)]
    public bool IsHex { get; set; }

    [Param(Label = "起始分隔符", Order = 6, Description = "留空表示从报文开头读取")]
    public string StartDelimiter { get; set; } = string.Empty;

    [Param(Label = "结束分隔符", Order = 7, Description = "留空表示读到长度满或超时")]
    public string EndDelimiter { get; set; } = string.Empty;

    /// <summary>
    /// Off by default; per its description, turning it on makes the read wait until both delimiters
    /// have matched.
    /// </summary>
    [Param(Label = "循环等待", Order = 8, Description = "等待完整报文（起始+结束分隔符都匹配）后再返回")]
    public bool LoopWait { get; set; } = false;

    /// <summary>
    /// Starts as ResourceValue.Empty and is marked as a Variable resource, so the editor offers
    /// flow or global variables.
    /// </summary>
    [Param(Label = "写入变量", Kind = ParamKind.Resource, Resource = ResourceKind.Variable, Order = 9, Description = "读取结果写入的变量；可选流程变量或全局变量")]
    public ResourceValue Target { get; set; } = ResourceValue.Empty;
}
