/*
 * Path-building contract rooted at ResolveRootPath. It derives project, index, flow and
 * global-variable locations from project and flow names. Marked obsolete.
 */
using System;

namespace BRAVANIA.Flow.Abstractions;

/// <summary>
/// 流程存储路径契约。运行链路（工位路径查找等）依赖此接口而不直接耦合 AppHost 实现。
/// </summary>
[Obsolete("请使用 IFlowWorkspace")]
public interface IFlowStoragePathService
{
    string ResolveRootPath();
    string ProjectsDir();
    string ProjectDir(string projectName);
    string ProjectIndexJson(string projectName);
    string FlowsDir(string projectName);
    string FlowJson(string projectName, string flowName);
    string GlobalVariablesJson(string projectName);
}
