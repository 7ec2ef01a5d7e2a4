/*
 * Soft emergency-stop contract; marked obsolete in favour of IFlowSystem.RequestAbort.
 */
using System;

namespace BRAVANIA.Flow.Abstractions
{
    /// <summary>软急停：请求中断正在执行的流程。</summary>
    [Obsolete("请使用 IFlowSystem.RequestAbort")]
    public interface IFlowEmergencyStopAborter
    {
        void RequestAbort();
    }
}
