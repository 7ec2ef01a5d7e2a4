namespace BRAVANIA.Flow.Models;

/// <summary>
/// 分组框（容器节点）数据，持久化组范围与视觉信息
/// </summary>
public class FlowGroupData
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Header { get; set; } = FlowUiDefaults.DefaultGroupHeader;
    /// <summary>画布左上角 X（逻辑像素）</summary>
    public double X { get; set; }
    /// <summary>画布左上角 Y（逻辑像素）</summary>
    public double Y { get; set; }
    /// <summary>宽度</summary>
    public double Width { get; set; } = 300;
    /// <summary>高度</summary>
    public double Height { get; set; } = 200;
    /// <summary>组内包含的节点 ID 列表</summary>
    public List<Guid> ChildNodeIds { get; set; } = new();
}
