/*
 * Adapts equipment action requests to flow execution: each factory builds an
 * EquipmentActionContext whose run delegate starts a flow by id, either as a top-level run through
 * IFlowRunner or as a nested run under a parent flow context. Flow outcomes become
 * EqpCommandResult through ToCommandResult, which reads an optional "Code" output to choose
 * between success, cancellation, rejection and fault. ToFlowResult converts the other way, so
 * RunCapturedAsync can still return a FlowResult when the action never starts a flow. Only nested
 * contexts get a point-revision resolver, backed by the parent's start context.
 */
using BRAVANIA.Core.Resources;
using BRAVANIA.Equipment.Actions;
using BRAVANIA.Equipment.Capabilities;
using BRAVANIA.Equipment.Operation;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Abstractions;

/// <summary>把 Station / EqStationActionConfig 收到的动作请求接到 Flow Runner。</summary>
public static class EquipmentActionInvocation
{
    /// <summary>构建旧 IEquipment.ExecuteActionAsync 的独立 FlowRunner 上下文。</summary>
    public static EquipmentActionContext ForStandalone(
        ResourceRef owner,
        OperationHandle operation,
        IFlowRunner runner,
        IReadOnlyDictionary<string, object>? inputs = null,
        Guid? projectId = null,
        string? projectVersion = null)
    {
        // The runner is checked here so a null fails when the context is built rather than when
        // the delegate first runs; the null fourth argument means standalone contexts resolve no
        // point revisions.
        ArgumentNullException.ThrowIfNull(runner);
        return new EquipmentActionContext(
            owner,
            operation,
            (flowId, ct) => RunStandaloneAsync(runner, owner, operation, flowId, inputs, projectId, projectVersion, ct),
            null);
    }

    /// <summary>构建动作流程内嵌套调用；PointBinding 固化为父 ProcessStart 快照。</summary>
    public static EquipmentActionContext ForNested(
        ResourceRef owner,
        OperationHandle operation,
        IFlowNestedExecutor nested,
        IFlowContext parent,
        IReadOnlyDictionary<string, object>? inputs = null)
    {
        ArgumentNullException.ThrowIfNull(nested);
        ArgumentNullException.ThrowIfNull(parent);
        // Unlike the standalone context, the last argument resolves point revisions from the
        // parent's frozen snapshot, so nested actions see the same binding as the parent run.
        return new EquipmentActionContext(
            owner,
            operation,
            (flowId, ct) => RunNestedAsync(nested, parent, owner, flowId, inputs, ct),
            pointId => ResolveFrozenPointRevision(parent, pointId));
    }

    /// <summary>从父流程冻结环境解析 owner 的 PointBinding。</summary>
    public static Guid ResolveFrozenPointRevision(IFlowContext context, Guid pointId)
    {
        // A null start context variable or a pointId missing from the snapshot gives Guid.Empty
        // instead of throwing; the comparison with true turns the null from the null-conditional
        // chain into false.
        return context.GetVariable<ProductionStartContext>(ProductionFlowInputKeys.StartContext)
            ?.ProcessStart.Binding.PointRevisionSnapshot.TryGetValue(pointId, out var revision) == true
            ? revision
            : Guid.Empty;
    }

    /// <summary>在测试或旧 IEquipment Facade 里执行 Action，并保留完整 FlowResult。</summary>
    public static async Task<FlowResult> RunCapturedAsync(
        EquipmentAction action,
        ResourceRef owner,
        OperationHandle operation,
        IFlowRunner runner,
        IReadOnlyDictionary<string, object>? inputs = null,
        Guid? projectId = null,
        string? projectVersion = null,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(action);
        ArgumentNullException.ThrowIfNull(runner);

        // Set inside the delegate, so it holds the FlowResult of the last flow the action ran; if
        // the action runs several flows, earlier results are overwritten.
        FlowResult? captured = null;
        var context = new EquipmentActionContext(owner, operation, async (flowId, ct) =>
        {
            var result = await runner.RunAsync(new FlowRunRequest
            {
                ProjectId = projectId,
                ProjectVersion = projectVersion,
                FlowId = flowId,
                EquipmentRef = owner,
                OperationHandle = operation,
                Inputs = inputs ?? new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
            }, ct).ConfigureAwait(false);
            captured = result;
            return ToCommandResult(captured, owner);
        }, null);

        var commandResult = await action.ExecuteAsync(context, cancellationToken).ConfigureAwait(false);
        // If the action finishes without calling the delegate, captured is still null and the
        // command result is converted back, so the caller always gets a FlowResult.
        return captured ?? ToFlowResult(commandResult);
    }

    public static async ValueTask<EqpCommandResult> RunStandaloneAsync(
        IFlowRunner runner,
        ResourceRef owner,
        OperationHandle operation,
        Guid flowId,
        IReadOnlyDictionary<string, object>? inputs,
        Guid? projectId,
        string? projectVersion,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(runner);
        // A null inputs argument becomes an empty dictionary with case-insensitive keys, as in
        // RunCapturedAsync.
        var result = await runner.RunAsync(new FlowRunRequest
        {
            ProjectId = projectId,
            ProjectVersion = projectVersion,
            FlowId = flowId,
            EquipmentRef = owner,
            OperationHandle = operation,
            Inputs = inputs ?? new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        }, cancellationToken).ConfigureAwait(false);
        return ToCommandResult(result, owner);
    }

    public static async ValueTask<EqpCommandResult> RunNestedAsync(
        IFlowNestedExecutor nested,
        IFlowContext parent,
        ResourceRef owner,
        Guid flowId,
        IReadOnlyDictionary<string, object>? inputs,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(nested);
        ArgumentNullException.ThrowIfNull(parent);
        var result = await nested.ExecuteNestedAsync(flowId, parent, inputs, cancellationToken).ConfigureAwait(false);
        return ToCommandResult(result, owner);
    }

    public static EqpCommandResult ToCommandResult(FlowResult result, ResourceRef owner)
    {
        ArgumentNullException.ThrowIfNull(result);
        if (result.Success)
        {
            // The code defaults to "Succeeded" when the flow set no usable "Code" output, and a
            // blank message is replaced by the default text.
            return EqpCommandResult.Succeeded(owner, ReadCode(result) ?? "Succeeded", string.IsNullOrWhiteSpace(result.Message) ? "执行成功" : result.Message);
        }

        var code = ReadCode(result) ?? "Failed";
        // Error is preferred over Message, and a blank result falls back to "Failed".
        var message = result.Error ?? result.Message;
        if (string.IsNullOrWhiteSpace(message))
        {
            message = "Failed";
        }
        // Cancellation is tested before rejection, and only the "Cancelled" comparison ignores
        // case.
        if (string.Equals(code, "Cancelled", StringComparison.OrdinalIgnoreCase) || message.Contains("取消", StringComparison.Ordinal))
        {
            return EqpCommandResult.Cancelled(owner, message);
        }
        // These comparisons are case-sensitive: a code of "DeniedByInterlock" gives Rejected,
        // while "deniedByInterlock" or "Timeout" falls through to Faulted.
        if (string.Equals(code, "ChamberActionNotConfigured", StringComparison.Ordinal) ||
            code.StartsWith("Denied", StringComparison.Ordinal) ||
            string.Equals(code, "EquipmentBusy", StringComparison.Ordinal))
        {
            return EqpCommandResult.Rejected(owner, code, message);
        }
        return EqpCommandResult.Faulted(owner, code, message, null);
    }

    public static FlowResult ToFlowResult(EqpCommandResult result)
    {
        ArgumentNullException.ThrowIfNull(result);
        // Both branches write Success, Code and Message into Outputs, so passing the converted
        // result to ReadCode returns the original code whenever that code is a non-blank string.
        return result.IsSuccess
            ? new FlowResult
            {
                Success = true,
                Message = result.Message,
                Outputs =
                {
                    ["Success"] = true,
                    ["Code"] = result.Code,
                    ["Message"] = result.Message
                }
            }
            : new FlowResult
            {
                Success = false,
                Error = result.Message,
                Message = result.Message,
                Outputs =
                {
                    ["Success"] = false,
                    ["Code"] = result.Code,
                    ["Message"] = result.Message
                }
            };
    }

    /// <summary>
    /// Returns null when the output is missing, is not a string, or is blank, so that callers fall
    /// back to their own default codes.
    /// </summary>
    private static string? ReadCode(FlowResult result)
        => result.Outputs.TryGetValue("Code", out var value) && value is string code && !string.IsNullOrWhiteSpace(code)
            ? code
            : null;
}
