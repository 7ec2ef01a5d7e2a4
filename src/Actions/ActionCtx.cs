using System;
using BRAVANIA.Equipment.Operation;

namespace BRAVANIA.Flow.Actions;

/// <summary>Context passed to plugin Action methods.</summary>
public sealed record ActionCtx(OperationHandle Operation)
{
    /// <summary>Returns the current revision id for a point.</summary>
    public Func<Guid, Guid>? PointRevision { get; init; }

    /// <summary>Attempts to resolve a point revision.</summary>
    public bool TryGetPointRevision(Guid pointId, out Guid revisionId)
    {
        // A missing delegate and a delegate returning Guid.Empty both count as unresolved.
        // revisionId is always assigned, as Guid.Empty when resolution fails.
        revisionId = PointRevision?.Invoke(pointId) ?? Guid.Empty;
        return revisionId != Guid.Empty;
    }
}
