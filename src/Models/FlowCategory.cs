namespace BRAVANIA.Flow.Models;

/// <summary>
/// Flow 业务分类。
/// </summary>
public enum FlowCategory
{
    /// <summary>
    /// 自定义流程或未归类流程。
    /// </summary>
    Custom = 0,

    /// <summary>
    /// 设备或工艺初始化流程。
    /// </summary>
    Init = 1,

    /// <summary>
    /// 常驻流程，不参与 Init/Auto 生命周期编排。
    /// </summary>
    AlwaysRunning = 3,

    /// <summary>
    /// 工艺复位流程。
    /// </summary>
    Reset = 4,

    /// <summary>
    /// 自动生产流程。
    /// </summary>
    Auto = 5,

    /// <summary>
    /// 报警处理流程。
    /// </summary>
    AlarmHandling = 6,

    /// <summary>
    /// 软件关机流程。
    /// </summary>
    SoftwareShutdown = 7
}
