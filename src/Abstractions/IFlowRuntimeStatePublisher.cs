/*
 * Runtime-state sink for event and barrier nodes. It publishes signal state, or arrival counts
 * against a required total, and offers separate clear operations.
 */
namespace BRAVANIA.Flow.Abstractions
{
    /// <summary>
    /// Event / Barrier 节点向此接口发布运行态，展示投影订阅。
    /// </summary>
    public interface IFlowRuntimeStatePublisher
    {
        void PublishEventState(string eventName, bool signaled, object? data);
        void PublishBarrierState(string barrierName, int arrived, int required, bool released);
        void ClearEvents();
        void ClearBarriers();
        void ClearAll();
    }
}
