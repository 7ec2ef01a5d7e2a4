using System;
using System.Threading;
using System.Threading.Tasks;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Abstractions
{
    /// <summary>
    /// 流程 SPI：实现由 FlowEngine 提供。业务页面应通过 <see cref="IFlowSystem"/> 间接使用，
    /// 直连此接口的旧页面计入迁移登记簿。
    /// </summary>
    [Obsolete("请使用 IFlowSystem")]
    public interface IFlowRunner
    {
        /// <summary>
        /// Single-flow run returns FlowResult; a batch run returns FlowBatchResult.
        /// </summary>
        Task<FlowResult> RunAsync(FlowRunRequest request, CancellationToken ct = default);
        Task<FlowBatchResult> RunBatchAsync(FlowRunRequest request, CancellationToken ct = default);
    }
}
