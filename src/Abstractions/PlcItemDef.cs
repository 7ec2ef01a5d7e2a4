/*
 * Plain metadata for PLC items; the read and write types have the same three fields and both
 * default to Int with length 1.
 */
namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// 单个读取项的元数据（地址/类型/长度）。
/// </summary>
public sealed class PlcReadItemDef
{
    public string Address { get; set; } = string.Empty;
    public string DataType { get; set; } = "Int";
    public int Length { get; set; } = 1;
}

public sealed class PlcWriteItemDef
{
    public string Address { get; set; } = string.Empty;
    public string DataType { get; set; } = "Int";
    public int Length { get; set; } = 1;
}
