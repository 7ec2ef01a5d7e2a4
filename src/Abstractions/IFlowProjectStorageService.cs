/*
 * Synchronous storage contract: detect folder projects, load by path, and save to an optional
 * directory; marked obsolete.
 */
using System;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Abstractions;

[Obsolete("请使用 IFlowWorkspace")]
public interface IFlowProjectStorageService
{
    bool IsFolderProject(string? path);
    FlowProject LoadProject(string path);
    bool SaveProject(FlowProject? project, string? projectDir = null);
}
