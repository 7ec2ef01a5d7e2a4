using System.Threading;
using System.Threading.Tasks;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Abstractions;
/// <summary>
/// 机型插件按 <see cref="FlowProject.MachineTypeId"/> 提供的启动/关闭流程处理器；由 Flow 插件工厂接收并编排。
/// </summary>
public interface ISoftwareLifecycleCodeHandler
{
    /// <summary>机型 ID，需与 <c>.flow.json</c> 的 <c>MachineTypeId</c> 一致；用于排序 override。</summary>
    string MachineTypeId { get; }

    /// <summary>
    /// Returns the batch result of the startup flows for this machine type.
    /// </summary>
    Task<FlowBatchResult> RunStartupAsync(SoftwareStartupStartContext context, CancellationToken cancellationToken = default);
    /// <summary>
    /// Shutdown counterpart of RunStartupAsync.
    /// </summary>
    Task<FlowBatchResult> RunShutdownAsync(SoftwareShutdownStartContext context, CancellationToken cancellationToken = default);
}
