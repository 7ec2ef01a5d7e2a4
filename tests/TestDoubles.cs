/*
 * Test doubles for the flow engine's interfaces, backed by plain collections or a fixed result so
 * tests can set inputs and inspect calls. TestFlowContext turns a ResourceRef into a name through
 * Names and then reads or writes Variables under that name. TestVariableService answers id-to-path
 * and path-to-type lookups from two dictionaries. The runner, nested executor and publisher record
 * requests, arguments or a call count, and the runner and executor hand back the result passed to
 * their constructor. The catalogs answer from the arrays they were built with.
 */
using BRAVANIA.Core.Abstractions;
using BRAVANIA.Core.Resources;
using BRAVANIA.Equipment.Actions;
using BRAVANIA.Equipment.Capabilities;
using BRAVANIA.Flow.Abstractions;
using BRAVANIA.Flow.Abstractions.Metadata;
using BRAVANIA.Flow.Models;
using BRAVANIA.Variable.Abstractions;
using BRAVANIA.Variable.Models;

namespace Flow.Tests;

/// <summary>The engine's part: a dictionary-backed flow context whose converter is VariableValueConverter.</summary>
internal sealed class TestFlowContext : IFlowContext
{
    /// <summary>
    /// A reference missing here resolves to a null name, so reads give null and
    /// SetVariable(ResourceRef) writes nothing.
    /// </summary>
    public Dictionary<ResourceRef, string> Names { get; } = new();
    public Guid FlowId { get; } = Guid.NewGuid();
    public IDictionary<string, object?> Variables { get; } = new Dictionary<string, object?>();
    public IVariableService VariableService { get; set; } = new TestVariableService();
    public IVariableValueConverter ValueConverter { get; } = new TestValueConverter();
    public ILogService Logger => null!;
    public FlowProject Project { get; set; } = new();
    public string CurrentFlowName => "Main";
    public Stack<string> ExecutionStack { get; } = new();

    /// <summary>
    /// Returns default unless the stored object is a T. For example, a long 7 read as int gives 0,
    /// not 7.
    /// </summary>
    public T? GetVariable<T>(string name) => GetVariable(name) is T value ? value : default;
    public object? GetVariable(string name) => Variables.TryGetValue(name, out var value) ? value : null;
    public string? ResolveVariableName(ResourceRef reference) => Names.TryGetValue(reference, out var name) ? name : null;
    public object? GetVariable(ResourceRef reference) => ResolveVariableName(reference) is { } name ? GetVariable(name) : null;
    public T? GetVariable<T>(ResourceRef reference) => GetVariable(reference) is T value ? value : default;
    public IVariableHandle BindVariable(string name) => throw new NotSupportedException();
    public void SetVariable<T>(string name, T value) => Variables[name] = value;
    public void SetVariable(string name, object? value) => Variables[name] = value;

    /// <summary>
    /// No entry is created for an unnamed reference, which keeps Variables.Count unchanged.
    /// </summary>
    public void SetVariable(ResourceRef reference, object? value)
    {
        if (ResolveVariableName(reference) is { } name)
            Variables[name] = value;
    }

    public void ReportProgress(double progress, long elapsedMs = 0, long totalMs = 0, string? message = null)
    {
    }
}

internal sealed class TestValueConverter : IVariableValueConverter
{
    /// <summary>
    /// Forwards to the static VariableValueConverter, so tests exercise its conversion rules.
    /// </summary>
    public object? ConvertValue(VarType type, object value) => VariableValueConverter.ConvertValue(type, value);
}

internal sealed class TestVariableService : IVariableService
{
    public Dictionary<Guid, string> Paths { get; } = new();
    public Dictionary<string, VarType> Types { get; } = new();

    /// <summary>
    /// Ids and paths absent from the dictionaries give null, and a snapshot carries only its path.
    /// </summary>
    public VariableSnapshot? GetById(Guid id) => Paths.TryGetValue(id, out var path) ? new VariableSnapshot(path) : null;
    public VariableDef? GetDef(string path) => Types.TryGetValue(path, out var type) ? new VariableDef(type) : null;
}

internal sealed class RecordingRunner(FlowResult result) : IFlowRunner
{
    /// <summary>
    /// Holds requests in call order. Every RunAsync call returns the same result passed to the
    /// constructor.
    /// </summary>
    public List<FlowRunRequest> Requests { get; } = new();

    public Task<FlowResult> RunAsync(FlowRunRequest request, CancellationToken ct = default)
    {
        Requests.Add(request);
        return Task.FromResult(result);
    }

    public Task<FlowBatchResult> RunBatchAsync(FlowRunRequest request, CancellationToken ct = default) =>
        throw new NotSupportedException();
}

internal sealed class RecordingNestedExecutor(FlowResult result) : IFlowNestedExecutor
{
    public Guid FlowId { get; private set; }
    public IFlowContext? Parent { get; private set; }

    /// <summary>
    /// Keeps only the latest call's flow id and parent context, and ignores the inputs.
    /// </summary>
    public Task<FlowResult> ExecuteNestedAsync(Guid flowId, IFlowContext parentContext, IReadOnlyDictionary<string, object?>? inputs = null, CancellationToken cancellationToken = default)
    {
        FlowId = flowId;
        Parent = parentContext;
        return Task.FromResult(result);
    }
}

/// <summary>An equipment plug-in's action, written as a delegate.</summary>
internal sealed class DelegateAction(Func<EquipmentActionContext, CancellationToken, ValueTask<EqpCommandResult>> execute) : EquipmentAction
{
    public override ValueTask<EqpCommandResult> ExecuteAsync(EquipmentActionContext context, CancellationToken ct) => execute(context, ct);
}

internal sealed class TestResourceCatalog(params ResourceRef[] existing) : IResourceCatalog
{
    /// <summary>
    /// Matches by ResourceRef equality against the constructor array.
    /// </summary>
    public bool Exists(in ResourceRef resource) => existing.Contains(resource);
}

internal sealed class TestMetadataCatalog(params NodeDescriptor[] descriptors) : INodeMetadataCatalog
{
    public IReadOnlyList<NodeDescriptor> All => descriptors;
    /// <summary>
    /// Returns the first match, or null when none matches. An empty catalog therefore treats every
    /// node type as unregistered.
    /// </summary>
    public NodeDescriptor? GetByNodeType(string nodeType) => descriptors.FirstOrDefault(d => d.NodeType == nodeType);
    public NodeDescriptor? GetByClrType(Type clrType) => descriptors.FirstOrDefault(d => d.ClrType == clrType);
    public void ScanAssemblies(IEnumerable<System.Reflection.Assembly> assemblies) => throw new NotSupportedException();
}

internal sealed class RecordingPublisher : IFlowRuntimeStatePublisher
{
    /// <summary>
    /// Only ClearEvents is counted, and the other members do nothing.
    /// </summary>
    public int ClearEventsCalls { get; private set; }

    public void PublishEventState(string eventName, bool signaled, object? data) { }
    public void PublishBarrierState(string barrierName, int arrived, int required, bool released) { }
    public void ClearEvents() => ClearEventsCalls++;
    public void ClearBarriers() { }
    public void ClearAll() { }
}
