/*
 * Defines the project workspace contract: the current project and its change event, creating
 * projects from scratch or templates, opening, loading and saving projects, path helpers for the
 * folder layout, and run controls. Apart from CurrentProject, LastSaveError and ProjectChanged,
 * every member has a default body returning false, null, an empty string, an empty template list,
 * a failed FlowResult or a completed task. A caller therefore cannot tell an unimplemented member
 * from a failed one by its return value alone.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Abstractions;

public interface IFlowWorkspace
{
    FlowProject? CurrentProject { get; }

    /// <summary>
    /// Workspace 初始化时的保存错误。
    /// </summary>
    string? LastSaveError { get; }

    /// <summary>
    /// Raised with the new project, which may be null.
    /// </summary>
    event Action<FlowProject?>? ProjectChanged;

    /// <summary>
    /// Creates a new project and opens it.
    /// Returns true when the project was opened successfully.
    /// </summary>
    Task<bool> NewProjectAsync(string? projectName = null, CancellationToken ct = default) =>
        Task.FromResult(false);

    /// <summary>
    /// Creates a new project from the specified template and opens it.
    /// Returns true when the project was opened successfully.
    /// </summary>
    Task<bool> NewProjectFromTemplateAsync(string templateId, CancellationToken ct = default) =>
        Task.FromResult(false);

    /// <summary>
    /// Returns available project templates.
    /// </summary>
    IReadOnlyList<IFlowProjectTemplateProvider> GetAvailableProjectTemplates() =>
        Array.Empty<IFlowProjectTemplateProvider>();

    /// <summary>
    /// Loads an in-memory project; the default reports false.
    /// </summary>
    Task<bool> LoadProjectAsync(FlowProject project, CancellationToken ct = default) =>
        Task.FromResult(false);
    /// <summary>
    /// Opens a project from a path, which may be null; the default reports false.
    /// </summary>
    Task<bool> OpenProjectAsync(string? path, CancellationToken ct = default) =>
        Task.FromResult(false);

    /// <summary>
    /// 从指定路径加载单个流程，不修改 CurrentProject。
    /// </summary>
    Task<FlowProject?> LoadFlowAsync(string? path, CancellationToken ct = default) =>
        Task.FromResult<FlowProject?>(null);

    /// <summary>
    /// One overload takes only an optional path, the other an explicit project; both default to
    /// false.
    /// </summary>
    Task<bool> SaveProjectAsync(string? path = null, CancellationToken ct = default) =>
        Task.FromResult(false);
    Task<bool> SaveProjectAsync(FlowProject project, string? path = null, CancellationToken ct = default) =>
        Task.FromResult(false);
    /// <summary>
    /// Synchronous counterparts that default to false or null.
    /// </summary>
    bool IsFolderProject(string? path) => false;
    FlowProject? LoadProject(string path) => null;
    bool SaveProject(FlowProject project, string? projectDir = null) => false;

    /// <summary>
    /// Path helpers all default to string.Empty, so an implementation that does not override them
    /// yields no usable path.
    /// </summary>
    string ResolveRootPath() => string.Empty;
    string ProjectsDir() => string.Empty;
    string ProjectDir(string projectName) => string.Empty;
    string ProjectIndexJson(string projectName) => string.Empty;
    string FlowsDir(string projectName) => string.Empty;
    string FlowJson(string projectName, string flowName) => string.Empty;
    string GlobalVariablesJson(string projectName) => string.Empty;

    /// <summary>
    /// Both default to a FlowResult with Success false and no Error text.
    /// </summary>
    Task<FlowResult> RunAsync(FlowRunRequest request, CancellationToken ct = default) =>
        Task.FromResult(new FlowResult { Success = false });
    Task<FlowResult> RunAllAsync(CancellationToken ct = default) =>
        Task.FromResult(new FlowResult { Success = false });
    /// <summary>
    /// Default to already completed tasks that do nothing.
    /// </summary>
    Task PauseAsync() => Task.CompletedTask;
    Task ResumeAsync() => Task.CompletedTask;
    Task StopAsync() => Task.CompletedTask;
}
