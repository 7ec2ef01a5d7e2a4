/*
 * Declares one awaitable flow action that returns an equipment command result.
 */
using BRAVANIA.Equipment.Capabilities;

namespace BRAVANIA.Flow.Actions;

public interface ICodeReaderActions
{
    [Action("读码")]
    ValueTask<EqpCommandResult> Read(ActionCtx ctx, CancellationToken ct);
}
