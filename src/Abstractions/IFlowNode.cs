/*
 * Contract that every executable step implements. It carries identity and name, and a NodeType
 * string of the kind IFlowNodeRegistry.TryCreateNode and INodeMetadataCatalog.GetByNodeType
 * accept. It also has group text, an enable flag, and typed input and output ports. Execution runs
 * against the shared IFlowContext and returns a FlowNodeResult, while validation is a separate
 * entry point.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Models;

namespace BRAVANIA.Flow.Abstractions
{
    public interface IFlowNode
    {
        Guid Id { get; }
        string Name { get; set; }

        string NodeType { get; }

        /// <summary>
        /// 语义分类文本（展示用）；规范化为 <see cref="FlowNodeGroup"/> 后用于分组与调色板。
        /// </summary>
        string Group { get; }

        /// <summary>该步骤是否参与运行；未启用在导图中常以灰虚线呈现（历史节点构造默认为 true）。</summary>
        bool IsEnabled { get; set; }

        IReadOnlyList<IFlowPort> InputPorts { get; }
        IReadOnlyList<IFlowPort> OutputPorts { get; }

        Task<FlowNodeResult> ExecuteAsync(IFlowContext context, CancellationToken ct = default);

        FlowValidationResult Validate();
    }
}
