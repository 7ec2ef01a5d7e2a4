/*
 * Checks how EquipmentActionInvocation builds action contexts and maps between flow results and
 * command results. A standalone context sends a run request to a flow runner together with the
 * project details. A nested context runs through a nested executor under a parent flow context and
 * resolves point revisions from the production start binding. RunCapturedAsync hands back the flow
 * result itself, or turns a command result into one when no flow ran, and ToCommandResult maps a
 * failure to cancel, reject or fault by its Code output.
 */
using BRAVANIA.Core.Resources;
using BRAVANIA.Equipment.Capabilities;
using BRAVANIA.Equipment.Operation;
using BRAVANIA.Flow.Abstractions;
using BRAVANIA.Flow.Models;
using BRAVANIA.Process.Models;
using BRAVANIA.Process.Production;

namespace Flow.Tests;

public class EquipmentActionInvocationTests
{
    /// <summary>
    /// Shared by every test so results can be checked against the same owner and operation handle.
    /// </summary>
    private static readonly ResourceRef Owner = new(ResourceKind.Unknown, Guid.NewGuid());
    private static readonly OperationHandle Operation = new(Guid.NewGuid());

    [Fact]
    public async Task StandaloneContextRunsTheFlowThroughTheRunnerAndMapsItsResult()
    {
        var flowId = Guid.NewGuid();
        var projectId = Guid.NewGuid();
        var inputs = new Dictionary<string, object> { ["Lot"] = "L1" };
        var runner = new RecordingRunner(new FlowResult { Success = true, Outputs = { ["Code"] = "Done" } });
        // The action does nothing but run one flow by ID, so the whole path through ForStandalone
        // and the runner is observed.
        var action = new DelegateAction((context, ct) => context.RunFlowAsync(flowId, ct));

        var result = await action.ExecuteAsync(
            EquipmentActionInvocation.ForStandalone(Owner, Operation, runner, inputs, projectId, "2.0"),
            CancellationToken.None);

        // Exactly one request must reach the runner, carrying the flow ID, owner and operation
        // handle, the same inputs instance, and the project ID and version given to ForStandalone.
        var request = Assert.Single(runner.Requests);
        Assert.Equal(flowId, request.FlowId);
        Assert.Equal(Owner, request.EquipmentRef);
        Assert.Equal(Operation, request.OperationHandle);
        Assert.Same(inputs, request.Inputs);
        Assert.Equal(projectId, request.ProjectId);
        Assert.Equal("2.0", request.ProjectVersion);
        // A successful flow maps its Code output to the command code, with the fixed success
        // message as text.
        Assert.True(result.IsSuccess);
        Assert.Equal("Done", result.Code);
        Assert.Equal("执行成功", result.Message);
    }

    [Fact]
    public async Task RunCapturedReturnsTheRunnersWholeFlowResult()
    {
        var flowResult = new FlowResult { Success = true, Outputs = { ["Weight"] = 12.5 } };
        var action = new DelegateAction((context, ct) => context.RunFlowAsync(Guid.NewGuid(), ct));

        var captured = await EquipmentActionInvocation.RunCapturedAsync(action, Owner, Operation, new RecordingRunner(flowResult));

        // RunCapturedAsync returns the very FlowResult instance the runner produced.
        Assert.Same(flowResult, captured);
    }

    [Fact]
    public async Task RunCapturedWithoutAFlowRunTurnsTheCommandResultBack()
    {
        var runner = new RecordingRunner(FlowResult.Ok());
        // This action never calls RunFlowAsync and returns a cancelled command result directly.
        var action = new DelegateAction((context, _) => ValueTask.FromResult(EqpCommandResult.Cancelled(context.Owner, "stopped")));

        var captured = await EquipmentActionInvocation.RunCapturedAsync(action, Owner, Operation, runner);

        // With no flow run the command result becomes a failed FlowResult: its message goes to
        // Error, its code to the Code output, and mapping that back gives Cancelled again.
        Assert.Empty(runner.Requests);
        Assert.False(captured.Success);
        Assert.Equal("stopped", captured.Error);
        Assert.Equal("Cancelled", captured.Outputs["Code"]);
        Assert.Equal(EqpCommandStatus.Cancelled, EquipmentActionInvocation.ToCommandResult(captured, Owner).Status);
    }

    [Fact]
    public async Task NestedContextRunsThroughTheExecutorAndResolvesFrozenPointRevisions()
    {
        var pointId = Guid.NewGuid();
        var revision = Guid.NewGuid();
        var parent = new TestFlowContext();
        // The parent holds a production start context whose binding freezes pointId to revision;
        // the nested context reads point revisions from it.
        parent.Variables[ProductionFlowInputKeys.StartContext] = new ProductionStartContext(
            "job", "correlation", Guid.NewGuid(), "snapshot", Guid.NewGuid(),
            new ProcessStart(new ProcessBinding(new Dictionary<Guid, Guid> { [pointId] = revision })),
            new Dictionary<string, string>());
        var nested = new RecordingNestedExecutor(FlowResult.Fail("boom"));
        var flowId = Guid.NewGuid();

        // ForNested runs flows through the nested executor under the given parent context.
        var context = EquipmentActionInvocation.ForNested(Owner, Operation, nested, parent);
        var result = await context.RunFlowAsync(flowId, CancellationToken.None);

        Assert.Equal(flowId, nested.FlowId);
        Assert.Same(parent, nested.Parent);
        // A failed result without a Code output maps to Faulted and keeps the error text as the
        // message.
        Assert.Equal(EqpCommandStatus.Faulted, result.Status);
        Assert.Equal("boom", result.Message);
        Assert.Equal(revision, context.PointRevision!(pointId));
        // An unknown point, or a parent without a start context, resolves to Guid.Empty.
        Assert.Equal(Guid.Empty, context.PointRevision!(Guid.NewGuid()));
        Assert.Equal(Guid.Empty, EquipmentActionInvocation.ResolveFrozenPointRevision(new TestFlowContext(), pointId));
    }

    /// <summary>
    /// Each row traces one mapping: a lowercase cancelled code becomes Cancelled; no code but the
    /// fixed cancel message also gives Cancelled; the three listed codes become Rejected and keep
    /// their code; another code such as Timeout gives Faulted; a blank error with no code falls
    /// back to Failed for both code and message.
    /// </summary>
    [Theory]
    [InlineData("cancelled", "stop", EqpCommandStatus.Cancelled, "Cancelled", "stop")]
    [InlineData(null, "操作已取消", EqpCommandStatus.Cancelled, "Cancelled", "操作已取消")]
    [InlineData("ChamberActionNotConfigured", "x", EqpCommandStatus.Rejected, "ChamberActionNotConfigured", "x")]
    [InlineData("DeniedInterlock", "x", EqpCommandStatus.Rejected, "DeniedInterlock", "x")]
    [InlineData("EquipmentBusy", "x", EqpCommandStatus.Rejected, "EquipmentBusy", "x")]
    [InlineData("Timeout", "x", EqpCommandStatus.Faulted, "Timeout", "x")]
    [InlineData(null, " ", EqpCommandStatus.Faulted, "Failed", "Failed")]
    public void FailedFlowResultMapsToCancelRejectionOrFault(string? code, string? error, EqpCommandStatus status, string expectedCode, string expectedMessage)
    {
        var flowResult = new FlowResult { Success = false, Error = error };
        // Code is only set when the row gives one, so the missing-output path is exercised as
        // well.
        if (code != null)
            flowResult.Outputs["Code"] = code;

        var result = EquipmentActionInvocation.ToCommandResult(flowResult, Owner);

        Assert.Equal(status, result.Status);
        Assert.Equal(expectedCode, result.Code);
        Assert.Equal(expectedMessage, result.Message);
    }
}
