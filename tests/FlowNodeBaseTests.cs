/*
 * Exercises FlowNodeBase through two small nodes: ports and metadata taken from the FlowNode
 * attribute, the polling wait helper, integer parameter resolution with its error reasons, and
 * Simulate under cancellation. MoveNode exposes protected helpers through static wrappers, and
 * NoteNode turns the automatic Fail port off.
 */
using BRAVANIA.Flow.Abstractions;
using BRAVANIA.Flow.Abstractions.Values;
using BRAVANIA.Flow.Models;

namespace Flow.Tests;

public class FlowNodeBaseTests
{
    [FlowNode("Test.Move", FlowNodeGroup.Motion, "移动")]
    private sealed class MoveNode : FlowNodeBase
    {
        /// <summary>
        /// Simulate gets a delay of 10_000, long enough that the 50 ms cancellation in the last
        /// test falls inside it.
        /// </summary>
        public override Task<FlowNodeResult> ExecuteAsync(IFlowContext context, CancellationToken ct = default) =>
            Simulate("move", 10_000, ct);

        public static Task<bool> Wait(Func<bool> condition, int timeoutMs, CancellationToken ct) =>
            WaitUntilAsync(condition, timeoutMs, 10, ct);

        /// <summary>
        /// Passes -1 as the fallback and 次数 as the label that begins every error reason.
        /// </summary>
        public static (int Value, string? ErrorReason) ResolveInt(IFlowContext context, ParamValue value) =>
            ResolveIntParameter(context, value, -1, "次数");
    }

    [FlowNode("Test.Note", FlowNodeGroup.Data, "备注")]
    private sealed class NoteNode : FlowNodeBase
    {
        /// <summary>
        /// Turning this off leaves the node with only its Out port.
        /// </summary>
        protected override bool AutoAddFailPort => false;

        public override Task<FlowNodeResult> ExecuteAsync(IFlowContext context, CancellationToken ct = default) =>
            Task.FromResult(Success());
    }

    [Fact]
    public void NodeGetsItsPortsAndMetadataFromTheAttribute()
    {
        var move = new MoveNode();
        var note = new NoteNode();

        // Every node gets In and Out, and Fail is added unless AutoAddFailPort is false; the group
        // reads back as the Motion group's title.
        Assert.Equal(new[] { "In" }, move.InputPorts.Select(p => p.Name));
        Assert.Equal(new[] { "Out", "Fail" }, move.OutputPorts.Select(p => p.Name));
        Assert.Equal(new[] { "Out" }, note.OutputPorts.Select(p => p.Name));
        Assert.Equal("Test.Move", move.NodeType);
        Assert.Equal("运动控制", move.Group);
    }

    [Fact]
    public async Task WaitUntilReturnsWhenMetTimesOutOrThrowsWhenCancelled()
    {
        var calls = 0;
        // The condition first holds on its third check, so the wait returns true long before the
        // 5_000 timeout.
        Assert.True(await MoveNode.Wait(() => ++calls >= 3, 5_000, CancellationToken.None));
        // A condition that never holds returns false after the 30 timeout rather than throwing.
        Assert.False(await MoveNode.Wait(() => false, 30, CancellationToken.None));
        // An already cancelled token throws instead of returning false.
        await Assert.ThrowsAnyAsync<OperationCanceledException>(
            () => MoveNode.Wait(() => false, 5_000, new CancellationToken(true)));
    }

    /// <summary>
    /// Rows trace each case: no value is not set; text that isn't a number can't convert; 2.5 isn't
    /// whole; 3e10 exceeds int's maximum of 2147483647; the string "42" parses to 42 with no
    /// reason. Every failure returns -1.
    /// </summary>
    public static TheoryData<ParamValue, int, string?> IntParameters => new()
    {
        { ParamValue.None, -1, "次数未设置" },
        { new ExpressionValue { Text = "abc" }, -1, "次数无法转换为数值: abc" },
        { LiteralValue.OfDouble(2.5), -1, "次数必须为整数: 2.5" },
        { LiteralValue.OfDouble(3e10), -1, "次数超出整数范围: 30000000000" },
        { LiteralValue.OfString("42"), 42, null },
    };

    [Theory]
    [MemberData(nameof(IntParameters))]
    public void ResolveIntParameterGivesTheValueOrTheReason(ParamValue value, int expected, string? reason)
    {
        var (resolved, error) = MoveNode.ResolveInt(new TestFlowContext(), value);

        Assert.Equal(expected, resolved);
        Assert.Equal(reason, error);
    }

    [Fact]
    public async Task SimulateCancelledDuringItsDelayGivesAFailure()
    {
        // Cancels after 50 ms, inside the simulated delay.
        using var cts = new CancellationTokenSource(50);

        var result = await new MoveNode().ExecuteAsync(new TestFlowContext(), cts.Token);

        // Cancellation surfaces as a failed result with a message, not as an exception.
        Assert.False(result.Success);
        Assert.Equal("Simulate cancelled", result.ErrorMessage);
    }
}
