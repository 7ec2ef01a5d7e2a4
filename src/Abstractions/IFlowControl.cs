/*
 * Declares pause, resume and stop control over an engine, with its current FlowEngineState and a
 * StateChanged event; marked obsolete in favour of IFlowSystem.
 */
using System;
using System.Threading.Tasks;

namespace BRAVANIA.Flow.Abstractions
{
    [Obsolete("请使用 IFlowSystem")]
    public interface IFlowControl
    {
        FlowEngineState State { get; }

        Task PauseAsync();
        Task ResumeAsync();
        Task StopAsync();
        event Action<FlowEngineState> StateChanged;
    }
}
