/*
 * Provides the shared base for flow nodes: the constructor builds the input and output port lists
 * through the overridable InitializePorts, then appends a fallback Fail output unless the subclass
 * opts out or declares no outputs. Node type and group come from the class's FlowNode attribute,
 * which is read once and cached. Subclasses implement ExecuteAsync and build their results with
 * Success or Failure. Static and instance helpers cover simulated runs, polling a condition until
 * a deadline, and turning a context-resolved parameter into an int with a fallback value and a
 * readable reason.
 */
using BRAVANIA.Core.Abstractions;
using BRAVANIA.Flow.Abstractions.Values;
using BRAVANIA.Flow.Models;
using BRAVANIA.Variable.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace BRAVANIA.Flow.Abstractions;

/// <summary>流程节点基类</summary>
public abstract class FlowNodeBase : IFlowNode
{
    /// <summary>日志服务接口（可选）</summary>
    protected readonly ILogService? Logger;

    /// <summary>
    /// Cache for the attribute lookup made by Declared; if the class has no FlowNode attribute it
    /// stays null and the lookup repeats, while NodeType falls back to the class name and Group to
    /// General.
    /// </summary>
    private FlowNodeAttribute? _declared;

    /// <summary>子类构造</summary>
    protected FlowNodeBase(ILogService? logger = null)
    {
       Logger = logger;
       // InitializePorts is virtual and runs from the base constructor, so an override executes
       // before the derived constructor body and must not rely on state set there.
       InitializePorts();

       // -------------------------------------------------------------
       // Flow 层级规范：自动注入兜底失败端口
       // -------------------------------------------------------------
       if (AutoAddFailPort && _outputPorts.Count > 0)
       {
            // Fail is added only when outputs exist, AutoAddFailPort is true and no port already
            // has that exact, case-sensitive name, so a subclass that declares its own Fail port
            // gets no duplicate.
            if (!_outputPorts.Any(p => p.Name == "Fail"))
            {
                // Appended after the ports from InitializePorts and marked as not requiring a
                // connection.
                _outputPorts.Add(new FlowPort("Fail", typeof(object), false));
            }
       }
    }

    /// <summary>默认自动添加 Fail 输出端口</summary>
    protected virtual bool AutoAddFailPort => true;

    /// <summary>节点类型名（从 [FlowNode] 特性读取）</summary>
    public virtual string NodeType => Declared?.NodeType ?? GetType().Name;

    /// <summary>分组名称，从 [FlowNode].GroupKind 解析为 <see cref="FlowNodeGroupInfo"/>。</summary>
    public virtual string Group => FlowNodeGroupInfo.GetDisplayName(Declared?.GroupKind ?? FlowNodeGroup.General);

    /// <summary>节点上的 [FlowNode] 特性（缓存）</summary>
    private FlowNodeAttribute Declared =>
        _declared ??= GetType().GetCustomAttribute<FlowNodeAttribute>(inherit: false)!;

    /// <summary>输入端口列表</summary>
    public IReadOnlyList<IFlowPort> InputPorts => _inputPorts;

    /// <summary>输出端口列表</summary>
    public IReadOnlyList<IFlowPort> OutputPorts => _outputPorts;

    /// <summary>输入端口列表（内部维护）</summary>
    protected readonly List<FlowPort> _inputPorts = new();

    /// <summary>输出端口列表（内部维护）</summary>
    protected readonly List<FlowPort> _outputPorts = new();

    /// <summary>节点唯一ID</summary>
    public Guid Id { get; } = Guid.NewGuid();
    /// <summary>节点名称</summary>
    public string Name { get; set; } = string.Empty;
    /// <summary>是否启用</summary>
    public bool IsEnabled { get; set; } = true;

    /// <summary>初始化端口（子类重写）</summary>
    protected virtual void InitializePorts()
    {
       // The default layout is one required In port and one optional Out port; Success targets Out
       // unless told otherwise.
       _inputPorts.Add(new FlowPort("In", typeof(object), true));
       _outputPorts.Add(new FlowPort("Out", typeof(object), false));
    }

    /// <summary>执行节点逻辑</summary>
    public abstract Task<FlowNodeResult> ExecuteAsync(IFlowContext context, CancellationToken ct = default);

    /// <summary>校验节点配置有效性</summary>
    public virtual FlowValidationResult Validate() => new() { IsValid = true };

    /// <summary>创建成功结果</summary>
    protected FlowNodeResult Success(object? output = null, string? nextPort = "Out") =>
       new() { Success = true, Output = output, NextPortName = nextPort };

    /// <summary>创建失败结果</summary>
    protected FlowNodeResult Failure(string message, string? nextPort = null) =>
       new() { Success = false, ErrorMessage = message, NextPortName = nextPort };

    /// <summary>模拟执行（记录日志后成功）</summary>
    protected async Task<FlowNodeResult> Simulate(string reason, int delayMs = 0, CancellationToken ct = default)
    {
       Logger?.Info($"[FlowNode {NodeType}] 模拟执行: {reason}");

       // -------------------------------------------------------------
       // 使用 ConfigureAwait(false) 脱离调用点的同步上下文，
       // 使节点在线程池线程上继续运行，不会阻塞主程序
       // -------------------------------------------------------------
       if (delayMs > 0)
       {
            // A delayMs of zero or less skips the wait, so the call logs and succeeds at once.
            try
            {
                await Task.Delay(delayMs, ct).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                // Cancellation during the delay becomes a Failure with no next port instead of an
                // exception reaching the caller.
                return Failure("Simulate cancelled");
            }
       }

       return Success(null, "Out");
    }

    /// <summary>
    /// 节点内部等待条件成立，timeoutMs 小于等于 0 仅做一次检查。
    /// pollIntervalMs 建议保持 50ms 以上，避免高频空转。
    /// </summary>
    protected static async Task<bool> WaitUntilAsync(
       Func<bool> condition,
       int timeoutMs,
       int pollIntervalMs = 50,
       CancellationToken ct = default)
    {
       condition = condition ?? throw new ArgumentNullException(nameof(condition));
       // Negative timeouts are clamped to zero, which still allows one check of the condition
       // before returning false.
       if (timeoutMs < 0)
       {
            timeoutMs = 0;
       }

       if (pollIntervalMs <= 0)
       {
            // A non-positive interval is replaced by the 50 ms default.
            pollIntervalMs = 50;
       }

       // The deadline uses UTC so local clock changes do not shift it; for example, timeoutMs 200
       // with 50 ms polling checks the condition about five times.
       var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
       while (true)
       {
            // Unlike Simulate, cancellation here propagates as OperationCanceledException, both
            // from this check and from Task.Delay.
            ct.ThrowIfCancellationRequested();
            // The condition is tested before the deadline, so a condition that becomes true on the
            // last poll still returns true.
            if (condition())
            {
                return true;
            }

            if (DateTime.UtcNow >= deadline)
            {
                return false;
            }

            await Task.Delay(pollIntervalMs, ct).ConfigureAwait(false);
       }
    }

    /// <summary>
    /// 将 ParamValue 上下文求值为 int。value 为空或求值结果为 null 时返回 (fallback, 未设置原因);
    /// 求值异常 / 数值无法转换、非整数或超出范围时返回 (fallback, 详细原因)。
    /// </summary>
    protected static (int Value, string? ErrorReason) ResolveIntParameter(
        IFlowContext context,
        ParamValue value,
        int fallback,
        string label)
    {
       // Every failure path returns fallback together with a reason prefixed by label; a null
       // reason means the value was resolved.
       if (value.IsEmpty)
       {
            return (fallback, $"{label}未设置");
       }

       // Requested as Real and then parsed through double, so a value such as 3.0 is accepted
       // while 3.5 is rejected below.
       var raw = value.Resolve(context, VarType.Real);
       if (raw == null)
       {
            return (fallback, $"{label}未设置");
       }

       double converted;
       try
       {
            // Invariant culture makes a string such as "2.5" parse with a dot on every machine; a
            // non-numeric value throws and is reported with its raw text.
            converted = Convert.ToDouble(raw, CultureInfo.InvariantCulture);
       }
       catch (Exception)
       {
            return (fallback, $"{label}无法转换为数值: {raw}");
       }

       var rounded = Math.Round(converted);
       // Values within 1e-9 of a whole number are accepted, so 2.9999999999 gives 3; NaN is not.
       if (double.IsNaN(converted) || Math.Abs(converted - rounded) > 1e-9)
       {
            return (fallback, $"{label}必须为整数: {converted.ToString(CultureInfo.InvariantCulture)}");
       }

       // The range check runs on the rounded double, so 3000000000 is rejected instead of wrapping
       // on the int cast; infinity also ends up here, because infinity minus itself is NaN and
       // passes the whole-number test.
       if (rounded is < int.MinValue or > int.MaxValue)
       {
            return (fallback, $"{label}超出整数范围: {converted.ToString(CultureInfo.InvariantCulture)}");
       }

       return ((int)rounded, null);
    }
}
