/*
 * Covers three pieces of action plumbing: the ambient execution scope that nested pushes stack and
 * unwind, point-revision lookup through an action context, and the registry that finds station
 * implementations by key regardless of case.
 */
using BRAVANIA.Equipment.Operation;
using BRAVANIA.Flow.Actions;

namespace Flow.Tests;

public class ActionPlumbingTests
{
    [Fact]
    public void DisposingANestedPushRestoresTheOuterContext()
    {
        var outer = new TestFlowContext();
        var inner = new TestFlowContext();

        using (ActionExecutionScope.Push(outer))
        {
            // Disposing the inner push must bring back the outer context, so pushes unwind like a
            // stack.
            using (ActionExecutionScope.Push(inner))
                Assert.Same(inner, ActionExecutionScope.Current);

            Assert.Same(outer, ActionExecutionScope.Current);
        }

        // Once both scopes close Current is null again, so the test expects no scope to be active
        // when it starts.
        Assert.Null(ActionExecutionScope.Current);
    }

    [Fact]
    public void PointRevisionResolvesOnlyThroughAResolverThatKnowsThePoint()
    {
        var pointId = Guid.NewGuid();
        var revision = Guid.NewGuid();
        var operation = new OperationHandle(Guid.NewGuid());
        // The resolver answers Guid.Empty for unknown points, which TryGetPointRevision has to
        // treat as not found.
        var withResolver = new ActionCtx(operation) { PointRevision = id => id == pointId ? revision : Guid.Empty };

        Assert.True(withResolver.TryGetPointRevision(pointId, out var resolved));
        Assert.Equal(revision, resolved);
        Assert.False(withResolver.TryGetPointRevision(Guid.NewGuid(), out _));
        // Without any resolver the lookup fails, and the out value is set to Guid.Empty.
        Assert.False(new ActionCtx(operation).TryGetPointRevision(pointId, out resolved));
        Assert.Equal(Guid.Empty, resolved);
    }

    [Fact]
    public void StationImplementationsAreFoundByKeyInAnyCase()
    {
        var first = new object();
        var second = new object();

        StationActionImplementations.Register("StnA", first);
        Assert.Same(first, StationActionImplementations.Find("stna"));
        // Registering under a differently cased key replaces the earlier entry rather than adding
        // a second one.
        StationActionImplementations.Register("STNA", second);
        Assert.Same(second, StationActionImplementations.Find("StnA"));
        Assert.Null(StationActionImplementations.Find("StnB"));
        // A whitespace-only key is refused with ArgumentException.
        Assert.Throws<ArgumentException>(() => StationActionImplementations.Register(" ", first));
    }
}
