/*
 * Plain read-item metadata whose defaults match CommReadBindingItem: String type, length 1024,
 * UTF8 and not hex.
 */
namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// 单个读取项的元数据（地址/类型/长度/编码）。
/// </summary>
public sealed class CommReadItemDef
{
    public string Address { get; set; } = string.Empty;
    public string DataType { get; set; } = "String";
    public int Length { get; set; } = 1024;
    public string Encoding { get; set; } = "UTF8";
    public bool IsHex { get; set; }
}
