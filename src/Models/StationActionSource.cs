namespace BRAVANIA.Flow.Models;

/// <summary>设备动作（EqStationActionConfig）的来源。</summary>
public enum StationActionSource
{
    /// <summary>Auto 选择：优先调用目标工站的 ActionFlowId，无绑定时走设备 C# 动作。</summary>
    Auto,
    /// <summary>仅调用工站绑定的 Flow，未绑定时报错。</summary>
    Flow,
    /// <summary>仅调用设备 Flow Profile 内实现的 C# 设备动作。</summary>
    Code
}
