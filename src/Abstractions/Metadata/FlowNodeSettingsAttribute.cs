/*
 * Class attribute that names a dedicated settings editor by key. The preferred size defaults to
 * 860 by 640 and both flags default to true. Inherited = true passes the attribute to subclasses.
 */
using System;

namespace BRAVANIA.Flow.Abstractions.Metadata;

/// <summary>为节点类型声明专用设置编辑器。</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
public sealed class FlowNodeSettingsAttribute : Attribute
{
    public string EditorKey { get; }
    public string? Title { get; set; }
    public double PreferredWidth { get; set; } = 860.0;
    public double PreferredHeight { get; set; } = 640.0;
    public bool RequiresStoppedEngine { get; set; } = true;
    public bool AllowRightPanelQuickEdit { get; set; } = true;

    public FlowNodeSettingsAttribute(string editorKey)
    {
        EditorKey = editorKey;
    }
}
