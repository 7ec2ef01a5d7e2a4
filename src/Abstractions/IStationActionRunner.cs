using BRAVANIA.Flow.Models;
using System.Threading;
using System.Threading.Tasks;

namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// 站点规划任务执行器。
/// HAL 层只依赖此接口触发 Flow 脚本, 不直接引用具体编辑器服务实现。
/// </summary>
public interface IStationActionRunner
{
    /// <summary>
    /// 执行站点位置的规划任务(Flow + Callback 完整生命周期)。
    /// </summary>
    /// <param name="stationKey">站点 key, 如 "StnA"。</param>
    /// <param name="actionKey">任务类型, 如 "Pick" / "Place"。</param>
    /// <param name="parentContext">父流程上下文(可选, 用于继承全局变量或父流程状态)。</param>
    /// <param name="cancellationToken">取消令牌。</param>
    /// <returns>Flow 执行结果。未找到脚本时返回 Success=false 的结果。</returns>
    Task<FlowResult> RunAsync(
        string stationKey,
        StationActionKey actionKey,
        IFlowContext? parentContext = null,
        CancellationToken cancellationToken = default);
}
