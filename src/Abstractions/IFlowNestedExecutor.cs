/*
 * Contract for running one flow, chosen by Guid, inside a parent context with optional named
 * inputs; marked obsolete in favour of IFlowSystem.ExecuteNestedAsync.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Abstractions
{
    /// <summary>在父流程上下文中嵌套执行指定流程。</summary>
    [Obsolete("请使用 IFlowSystem.ExecuteNestedAsync")]
    public interface IFlowNestedExecutor
    {
        Task<FlowResult> ExecuteNestedAsync(
            Guid flowId,
            IFlowContext parentContext,
            IReadOnlyDictionary<string, object?>? inputs = null,
            CancellationToken cancellationToken = default);
    }
}
