/*
 * Plain write-item metadata: no Length, with String, UTF8 and non-hex as defaults.
 */
namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// 单个写入项的元数据（地址/类型/编码）。
/// </summary>
public sealed class CommWriteItemDef
{
    public string Address { get; set; } = string.Empty;
    public string DataType { get; set; } = "String";
    public string Encoding { get; set; } = "UTF8";
    public bool IsHex { get; set; }
}
