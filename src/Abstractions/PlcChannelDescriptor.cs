/*
 * Describes one PLC channel by key, display name, and brand, model and driver keys.
 */
namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// PLC 通道描述符。
/// </summary>
public sealed class PlcChannelDescriptor
{
    public string ChannelKey { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string BrandKey { get; set; } = string.Empty;
    public string ModelKey { get; set; } = string.Empty;
    public string DriverKey { get; set; } = string.Empty;

    /// <summary>
    /// Shows Name unless it is null, empty or whitespace, then falls back to ChannelKey.
    /// </summary>
    public override string ToString() => !string.IsNullOrWhiteSpace(Name) ? Name : ChannelKey;
}
