/*
 * Maps each FlowNodeGroup to what the designer needs for it: a display name, an icon key, an icon
 * asset file, a property-panel layout, a toolbox order and a brush resource key. Every mapping is
 * a switch expression whose discard arm supplies the fallback, so a group missing from a switch
 * gets "General", "Flow", "GroupLogic.png", the Default panel, order 100 or the Default brush.
 * Parse goes the other way and turns stored text back into a group. Because
 * FlowNodeRegistration.Group reads through GetDisplayName and writes through Parse, every group
 * listed in GetDisplayName survives that round trip, since those names are all distinct.
 */
using System;

namespace BRAVANIA.Flow.Abstractions;

public static class FlowNodeGroupInfo
{
    /// <summary>
    /// All names are Chinese labels except "LoadPort" and the "General" fallback. Parse matches
    /// text against these strings, so renaming one changes which saved text still parses to that
    /// group.
    /// </summary>
    public static string GetDisplayName(this FlowNodeGroup group) => group switch
    {
        FlowNodeGroup.Control => "流程控制",
        FlowNodeGroup.Motion => "运动控制",
        FlowNodeGroup.Hardware => "硬件控制",
        FlowNodeGroup.Comm => "通讯工具",
        FlowNodeGroup.Variable => "变量操作",
        FlowNodeGroup.Data => "数据处理",
        FlowNodeGroup.Event => "事件触发",
        FlowNodeGroup.Hmi => "人机交互",
        FlowNodeGroup.Script => "脚本工具",
        FlowNodeGroup.EquipmentAction => "设备动作",
        FlowNodeGroup.EquipmentAtom => "设备原子",
        FlowNodeGroup.Robot => "机器人",
        FlowNodeGroup.VisionCapture => "视觉采集",
        FlowNodeGroup.VisionRecognize => "视觉识别",
        FlowNodeGroup.VisionDisplay => "视觉显示",
        FlowNodeGroup.VisionMeasure => "视觉测量",
        FlowNodeGroup.VisionGeometry => "视觉几何",
        FlowNodeGroup.VisionCalib => "视觉标定",
        FlowNodeGroup.VisionAlign => "视觉对位",
        FlowNodeGroup.ImageProcess => "图像处理",
        FlowNodeGroup.ProcessChamber => "腔体制程",
        FlowNodeGroup.LoadPort => "LoadPort",
        FlowNodeGroup.Aligner => "对中台",
        FlowNodeGroup.WaferStation => "晶圆工位",
        FlowNodeGroup.WaferRobot => "晶圆机械手",
        FlowNodeGroup.MaterialTrack => "物料追踪",
        FlowNodeGroup.OnlineInteraction => "联机交互",
        FlowNodeGroup.Demo => "客户 Demo",
        _ => "General"
    };

    /// <summary>
    /// 设计器分组标题图标键。
    /// </summary>
    public static string GetIconKey(this FlowNodeGroup group) => group switch
    {
        FlowNodeGroup.Control => "Flow",
        FlowNodeGroup.Hmi => "Message",
        FlowNodeGroup.Variable => "Variable",
        FlowNodeGroup.Data => "Function",
        FlowNodeGroup.Event => "Bell",
        FlowNodeGroup.Comm => "Comm",
        FlowNodeGroup.Hardware or FlowNodeGroup.EquipmentAtom => "Plug",
        FlowNodeGroup.Motion => "Motion",
        FlowNodeGroup.ProcessChamber => "ProcessChamber",
        FlowNodeGroup.Robot or FlowNodeGroup.WaferRobot => "Robot",
        FlowNodeGroup.VisionCapture => "Camera",
        FlowNodeGroup.VisionRecognize or FlowNodeGroup.VisionAlign => "Search",
        FlowNodeGroup.VisionDisplay => "Image",
        FlowNodeGroup.ImageProcess => "Filter",
        FlowNodeGroup.VisionMeasure or FlowNodeGroup.VisionGeometry => "Measure",
        FlowNodeGroup.VisionCalib => "Target",
        FlowNodeGroup.Script => "Script",
        FlowNodeGroup.EquipmentAction => "Process",
        FlowNodeGroup.LoadPort => "LoadPort",
        FlowNodeGroup.Aligner => "Aligner",
        FlowNodeGroup.WaferStation => "Wafer",
        FlowNodeGroup.MaterialTrack => "Carrier",
        FlowNodeGroup.OnlineInteraction => "DigitalInput",
        FlowNodeGroup.Demo => "Message",
        _ => "Flow"
    };

    /// <summary>
    /// 分组标题图资源文件名（如 GroupLogic.png）。
    /// </summary>
    public static string GetIconAsset(this FlowNodeGroup group) => group switch
    {
        FlowNodeGroup.Motion
            or FlowNodeGroup.Hardware
            or FlowNodeGroup.EquipmentAction
            or FlowNodeGroup.EquipmentAtom
            or FlowNodeGroup.Robot
            or FlowNodeGroup.ProcessChamber
            or FlowNodeGroup.LoadPort
            or FlowNodeGroup.Aligner
            or FlowNodeGroup.WaferStation
            or FlowNodeGroup.WaferRobot => "GroupMotion.png",
        FlowNodeGroup.VisionCapture
            or FlowNodeGroup.VisionRecognize
            or FlowNodeGroup.VisionMeasure
            or FlowNodeGroup.VisionGeometry
            or FlowNodeGroup.VisionCalib
            or FlowNodeGroup.VisionAlign
            or FlowNodeGroup.ImageProcess => "GroupVision.png",
        FlowNodeGroup.Variable
            or FlowNodeGroup.Data
            or FlowNodeGroup.Hmi
            or FlowNodeGroup.VisionDisplay
            or FlowNodeGroup.Demo => "GroupShow.png",
        FlowNodeGroup.Comm => "GroupCom.png",
        _ => "GroupLogic.png"
    };

    /// <summary>
    /// 该节点组在属性面板中展示的布局类型（Control / Motion / Hardware / Comm / Vision / Robot / Data / Default）。
    /// </summary>
    public static FlowNodePropertyPanel GetPropertyPanel(this FlowNodeGroup group) => group switch
    {
        FlowNodeGroup.Control => FlowNodePropertyPanel.Control,
        FlowNodeGroup.Motion or FlowNodeGroup.ProcessChamber => FlowNodePropertyPanel.Motion,
        FlowNodeGroup.Hardware or FlowNodeGroup.OnlineInteraction => FlowNodePropertyPanel.Hardware,
        FlowNodeGroup.Comm => FlowNodePropertyPanel.Comm,
        FlowNodeGroup.Variable
            or FlowNodeGroup.Data
            or FlowNodeGroup.Event
            or FlowNodeGroup.Script => FlowNodePropertyPanel.Data,
        FlowNodeGroup.VisionCapture
            or FlowNodeGroup.VisionRecognize
            or FlowNodeGroup.VisionDisplay
            or FlowNodeGroup.VisionMeasure
            or FlowNodeGroup.VisionGeometry
            or FlowNodeGroup.VisionCalib
            or FlowNodeGroup.VisionAlign
            or FlowNodeGroup.ImageProcess => FlowNodePropertyPanel.Vision,
        FlowNodeGroup.Robot or FlowNodeGroup.WaferRobot => FlowNodePropertyPanel.Robot,
        _ => FlowNodePropertyPanel.Default
    };

    /// <summary>
    /// 工具箱内 Flow/Equipment 分组排序（越小越靠前）。
    /// </summary>
    public static int GetToolboxOrder(this FlowNodeGroup group) => group switch
    {
        FlowNodeGroup.Control => 0,
        FlowNodeGroup.Motion => 1,
        FlowNodeGroup.Hardware => 2,
        FlowNodeGroup.Comm => 3,
        FlowNodeGroup.Variable => 4,
        FlowNodeGroup.Data => 5,
        FlowNodeGroup.Event => 6,
        FlowNodeGroup.EquipmentAction => 7,
        FlowNodeGroup.EquipmentAtom => 8,
        _ => 100
    };

    /// <summary>
    /// Returns brush resource keys under the "Flow.Brush.FlowNode." prefix. Several groups share a
    /// key, for example Motion and ProcessChamber. Groups not listed, such as LoadPort, Aligner,
    /// WaferStation, EquipmentAction and Demo, use the Default key.
    /// </summary>
    public static string GetSemanticKey(this FlowNodeGroup group) => group switch
    {
        FlowNodeGroup.Control => "Flow.Brush.FlowNode.Control",
        FlowNodeGroup.Motion or FlowNodeGroup.ProcessChamber => "Flow.Brush.FlowNode.Motion",
        FlowNodeGroup.Hardware or FlowNodeGroup.OnlineInteraction => "Flow.Brush.FlowNode.Hardware",
        FlowNodeGroup.VisionCapture => "Flow.Brush.FlowNode.VisionCapture",
        FlowNodeGroup.VisionRecognize or FlowNodeGroup.VisionAlign => "Flow.Brush.FlowNode.VisionRecognition",
        FlowNodeGroup.VisionMeasure or FlowNodeGroup.VisionGeometry => "Flow.Brush.FlowNode.VisionMeasure",
        FlowNodeGroup.VisionDisplay => "Flow.Brush.FlowNode.VisionDisplay",
        FlowNodeGroup.VisionCalib or FlowNodeGroup.ImageProcess => "Flow.Brush.FlowNode.ImageProcessing",
        FlowNodeGroup.Hmi => "Flow.Brush.FlowNode.HMI",
        FlowNodeGroup.Comm => "Flow.Brush.FlowNode.Communication",
        FlowNodeGroup.Script => "Flow.Brush.FlowNode.Script",
        FlowNodeGroup.Robot or FlowNodeGroup.WaferRobot => "Flow.Brush.FlowNode.Robot",
        FlowNodeGroup.Variable => "Flow.Brush.FlowNode.Variable",
        FlowNodeGroup.Data => "Flow.Brush.FlowNode.Data",
        FlowNodeGroup.Event => "Flow.Brush.FlowNode.Event",
        _ => "Flow.Brush.FlowNode.Default"
    };

    /// <summary>
    /// Resolves text in stages: enum name, then display name, then English aliases. It returns
    /// General for blank input and whenever no stage matches.
    /// </summary>
    public static FlowNodeGroup Parse(string? value)
    {
        // Null, empty or whitespace-only text maps straight to General.
        if (string.IsNullOrWhiteSpace(value))
            return FlowNodeGroup.General;

        // Accepts enum member names in any case, e.g. "comm" gives Comm. A result of General is
        // ignored so the later stages still get a chance.
        if (Enum.TryParse<FlowNodeGroup>(value, ignoreCase: true, out var parsed) && parsed != FlowNodeGroup.General)
            return parsed;

        // Compares the text with the display name of every enum value, ignoring case, e.g. "通讯工具"
        // gives Comm.
        foreach (var kind in Enum.GetValues<FlowNodeGroup>())
        {
            // The first match in enum order wins. The text "General" is rejected above, so it
            // lands here and returns the first value whose display name falls back to "General".
            if (string.Equals(kind.GetDisplayName(), value, StringComparison.OrdinalIgnoreCase))
                return kind;
        }

        // Last resort: the text is trimmed and lower-cased before matching aliases. For example "
        // I/O " becomes "i/o" and gives Hardware, and "plc通讯" gives Comm. Anything else gives
        // General.
        return value.Trim().ToLowerInvariant() switch
        {
            "flow control" => FlowNodeGroup.Control,
            "motion" or "motion control" => FlowNodeGroup.Motion,
            "hardware" or "io" or "i/o" => FlowNodeGroup.Hardware,
            "communication" or "plc通讯" => FlowNodeGroup.Comm,
            "variable" or "variable operations" => FlowNodeGroup.Variable,
            "data processing" => FlowNodeGroup.Data,
            "events" => FlowNodeGroup.Event,
            "vision capture" => FlowNodeGroup.VisionCapture,
            "vision recognition" => FlowNodeGroup.VisionRecognize,
            "vision display" => FlowNodeGroup.VisionDisplay,
            "image processing" => FlowNodeGroup.ImageProcess,
            _ => FlowNodeGroup.General
        };
    }
}
