/*
 * Describes one communication channel by key, display name, protocol and connection string.
 */
namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// 通讯通道描述符。
/// </summary>
public sealed class CommChannelDescriptor
{
    public string ChannelKey { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string Protocol { get; set; } = string.Empty;
    public string ConnectionString { get; set; } = string.Empty;

    /// <summary>
    /// Shows Name unless it is null, empty or whitespace, then falls back to ChannelKey.
    /// </summary>
    public override string ToString() => !string.IsNullOrWhiteSpace(Name) ? Name : ChannelKey;
}
