/*
 * Project hosting contract: load a project from a path or from an in-memory FlowProject, load a
 * single flow by path, and save to an optional path. CurrentProject and ProjectChanged expose the
 * outcome. Marked obsolete in favour of IFlowWorkspace.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Abstractions
{
    [Obsolete("请使用 IFlowWorkspace")]
    public interface IFlowProjectHost
    {
        FlowProject? CurrentProject { get; }
        string? LastSaveError { get; }

        Task<bool> LoadProjectAsync(string path, CancellationToken ct = default);
        Task<bool> LoadProjectAsync(FlowProject? project, CancellationToken ct = default);
        Task<FlowProject?> LoadFlowAsync(string path, CancellationToken ct = default);
        Task<bool> SaveProjectAsync(string? path = null, CancellationToken ct = default);
        Task<bool> SaveProjectAsync(FlowProject? project, string? path = null, CancellationToken ct = default);

        event Action<FlowProject?>? ProjectChanged;
    }
}
