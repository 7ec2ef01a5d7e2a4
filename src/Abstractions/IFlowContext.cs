/*
 * Declares the per-run state a node receives while it executes: the flow identity, the variable
 * dictionary and variable service, value conversion, logging, the owning project and the
 * nested-call stack. Variables can be read and written by plain name or by ResourceRef.
 * ResolveVariableName turns a ResourceRef into a runtime name, and the Values extensions append
 * suffixes to that result to build companion names.
 */
using System;
using System.Collections.Generic;
using BRAVANIA.Core.Abstractions;
using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Models;
using BRAVANIA.Variable.Abstractions;

namespace BRAVANIA.Flow.Abstractions
{
    public interface IFlowContext
    {
        Guid FlowId { get; }
        IDictionary<string, object?> Variables { get; }
        IVariableService VariableService { get; }
        IVariableValueConverter ValueConverter { get; }
        ILogService Logger { get; }

        /// <summary>当前步骤所属流程（运行期只读）。</summary>
        FlowProject Project { get; }

        /// <summary>当前执行流程名（已脱 .flow.json 后缀）。</summary>
        string CurrentFlowName { get; }

        /// <summary>嵌套调用栈（防循环）。</summary>
        Stack<string> ExecutionStack { get; }

        /// <summary>
        /// Typed read by plain name. NodeOutRef uses the untyped overload below with a name built
        /// as __port/{NodeId}/{PortName}.
        /// </summary>
        T? GetVariable<T>(string name);
        object? GetVariable(string name);

        /// <summary>将资源引用解析为运行期变量名（名称或 <c>__fv/&lt;flowId&gt;/&lt;name&gt;</c>）。</summary>
        string? ResolveVariableName(ResourceRef reference);

        /// <summary>按资源引用读取运行期变量值。</summary>
        object? GetVariable(ResourceRef reference);

        /// <summary>按资源引用读取指定类型的运行期变量值。</summary>
        T? GetVariable<T>(ResourceRef reference);

        /// <summary>
        /// 为资源绑定只读 <see cref="IVariableHandle"/>；内部名永不改变。
        /// 调用方仅应在 <see cref="IDisposable.Dispose"/> 前持有句柄，以维持引用计数。
        /// </summary>
        /// <param name="name">解析出的公开变量名。</param>
        IVariableHandle BindVariable(string name);
        /// <summary>
        /// Write counterparts of GetVariable. The ResourceRef overload is the one the ResourceValue
        /// extension methods call.
        /// </summary>
        void SetVariable<T>(string name, T value);
        void SetVariable(string name, object? value);

        /// <summary>按资源引用写入变量值。</summary>
        void SetVariable(ResourceRef reference, object? value);

        void ReportProgress(
            double progress,
            long elapsedMs = 0,
            long totalMs = 0,
            string? message = null);
    }
}
