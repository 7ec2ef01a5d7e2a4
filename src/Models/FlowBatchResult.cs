/*
 * Outcome of running a batch of flows, with one item result per flow. The Ok and Fail factories
 * keep Success, Message and Error consistent, and Message comes from the localized defaults in
 * FlowUiDefaults.
 */
using System;
using System.Collections.Generic;

namespace BRAVANIA.Flow.Models;

/// <summary>
/// 流程批量执行结果（供 Macro 调用等玩法模块复用的核心返回值）。
/// </summary>
public sealed class FlowBatchResult
{
    public bool Success { get; init; }

    public string Message { get; init; } = string.Empty;

    public string? Error { get; init; }

    public IReadOnlyList<FlowBatchItemResult> Items { get; init; } = Array.Empty<FlowBatchItemResult>();

    /// <summary>
    /// A caller message replaces the localized success text only when it is non-null; Error stays
    /// null on success.
    /// </summary>
    public static FlowBatchResult Ok(IReadOnlyList<FlowBatchItemResult> items, string? message = null) =>
        new()
        {
            Success = true,
            Items = items,
            Message = message ?? FlowUiDefaults.SuccessMessage
        };

    /// <summary>
    /// The specific cause goes into Error, while Message is always the generic localized failure
    /// text; omitted items become an empty list, so Items is not null.
    /// </summary>
    public static FlowBatchResult Fail(string error, IReadOnlyList<FlowBatchItemResult>? items = null) =>
        new()
        {
            Success = false,
            Error = error,
            Message = FlowUiDefaults.FailureMessage,
            Items = items ?? Array.Empty<FlowBatchItemResult>()
        };
}

/// <summary>
/// 单条流程执行结果（属于 <see cref="FlowBatchResult"/>）。
/// </summary>
public sealed class FlowBatchItemResult
{
    public Guid FlowId { get; init; }

    public string FlowName { get; init; } = string.Empty;

    /// <summary>
    /// An item built without a Result reports failure with a "not executed" message rather than
    /// holding null.
    /// </summary>
    public FlowResult Result { get; init; } = FlowResult.Fail("未执行");
}
