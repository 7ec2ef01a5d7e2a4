/*
 * Tests the failure factories of the flow result types and the reset hook on the static
 * FlowRuntimeState. Fail keeps its argument as Error and puts a fixed default text in Message, and
 * a new batch item's Result is expected to be unsuccessful.
 */
using BRAVANIA.Flow.Abstractions;
using BRAVANIA.Flow.Models;

namespace Flow.Tests;

public class ResultsAndHooksTests
{
    [Fact]
    public void FailuresKeepTheErrorAndCarryTheDefaultText()
    {
        var flow = FlowResult.Fail("axis fault");
        var batch = FlowBatchResult.Fail("batch fault");
        var unassigned = new FlowBatchItemResult().Result;

        Assert.Equal(("axis fault", "执行失败"), (flow.Error, flow.Message));
        Assert.Equal(("batch fault", "执行失败"), (batch.Error, batch.Message));
        Assert.Empty(batch.Items);
        Assert.False(unassigned.Success);
    }

    [Fact]
    public void ResetEventsRunsTheHookAndClearsThePublisher()
    {
        var publisher = new RecordingPublisher();
        var resets = 0;
        FlowRuntimeState.Publisher = publisher;
        FlowRuntimeState.ResetEventHandles = () => resets++;

        // FlowRuntimeState is static and shared by every test, so the finally block restores both
        // members to null even if ResetEvents throws.
        try
        {
            FlowRuntimeState.ResetEvents();
        }
        finally
        {
            FlowRuntimeState.Publisher = null;
            FlowRuntimeState.ResetEventHandles = null;
        }

        // One reset is expected to call the hook once and the publisher's ClearEvents once.
        Assert.Equal((1, 1), (resets, publisher.ClearEventsCalls));
    }
}
