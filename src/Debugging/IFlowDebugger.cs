/*
 * Lets a caller manage breakpoints keyed by node ID and continue or step a run.
 */
namespace BRAVANIA.Flow.Debugging;

/// <summary>
/// Flow 运行调试控制接口。
/// </summary>
public interface IFlowDebugger
{
    IReadOnlySet<Guid> Breakpoints { get; }

    void SetBreakpoint(Guid nodeId);

    void RemoveBreakpoint(Guid nodeId);

    void ToggleBreakpoint(Guid nodeId);

    void ClearBreakpoints();

    /// <summary>
    /// Takes the flow and node names besides the ID, and either name may be null.
    /// </summary>
    bool ShouldBreakOn(Guid nodeId, string? flowName, string? nodeName);

    Task ContinueAsync(CancellationToken ct = default);

    Task StepOverAsync(CancellationToken ct = default);

    Task StepIntoAsync(CancellationToken ct = default);
}
