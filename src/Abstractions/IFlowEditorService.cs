/*
 * Declares the editor-facing project workflow: create a FlowProject blank or from a template,
 * load, open or save it, run a single flow or all of them, and pause, resume or stop execution.
 * CurrentProject holds the open project and ProjectChanged reports when it is replaced. Project
 * and save methods return a bool, and LastSaveError holds a separate error string. Marked obsolete
 * in favour of IFlowWorkspace.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Abstractions
{
    [Obsolete("请使用 IFlowWorkspace")]
    public interface IFlowEditorService
    {
        FlowProject? CurrentProject { get; }
        string? LastSaveError { get; }

        event Action<FlowProject?>? ProjectChanged;

        Task<bool> NewProjectAsync(string? projectName = null, CancellationToken ct = default);
        IReadOnlyList<IFlowProjectTemplateProvider> GetAvailableProjectTemplates();
        Task<bool> NewProjectFromTemplateAsync(string templateId, CancellationToken ct = default);
        Task<bool> LoadProjectAsync(FlowProject? project, CancellationToken ct = default);
        Task<bool> OpenProjectAsync(string path, CancellationToken ct = default);
        Task<bool> SaveProjectAsync(string? path = null, CancellationToken ct = default);
        Task<bool> SaveProjectAsync(FlowProject? project, string? path = null, CancellationToken ct = default);

        Task<FlowResult> RunAsync(FlowRunRequest request, CancellationToken ct = default);
        Task<FlowResult> RunAllAsync(CancellationToken ct = default);

        Task PauseAsync();
        Task ResumeAsync();
        Task StopAsync();
    }
}
