/*
 * Settable holder with the same fields and defaults as FlowNodeSettingsAttribute;
 * NodeDescriptor.Settings keeps one of these.
 */
namespace BRAVANIA.Flow.Abstractions.Metadata;

/// <summary>节点专用设置编辑器的描述信息。</summary>
public sealed class FlowNodeSettingsDescriptor
{
    public string EditorKey { get; set; } = string.Empty;
    public string? Title { get; set; }
    public double PreferredWidth { get; set; } = 860.0;
    public double PreferredHeight { get; set; } = 640.0;
    public bool RequiresStoppedEngine { get; set; } = true;
    public bool AllowRightPanelQuickEdit { get; set; } = true;
}
