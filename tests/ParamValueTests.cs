/*
 * Tests how each ParamValue kind resolves against a flow context: literals, node output
 * references, resource references, expressions and None. CreateContext gives every test the same
 * two named variables, a global one and a flow variable with a prefixed name, stored as a string
 * and a long so that conversion shows. Later tests cover type lookup through the variable service
 * or the project's flow definitions, display names, and companion variables named by appending a
 * suffix to the resolved name.
 */
using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Abstractions.Values;
using BRAVANIA.Flow.Models;
using BRAVANIA.Variable.Models;

namespace Flow.Tests;

public class ParamValueTests
{
    private static readonly ResourceRef Speed = new(ResourceKind.GlobalVariable, Guid.NewGuid());
    private static readonly ResourceRef Counter = new(ResourceKind.FlowVariable, Guid.NewGuid());

    private static TestFlowContext CreateContext()
    {
        var context = new TestFlowContext();
        context.Names[Speed] = "Speed";
        // The context maps a reference straight to this full name, so the same name is the key in
        // Variables.
        context.Names[Counter] = "__fv/main/Counter";
        // Stored as the string "3.5", so resolving Speed as Real has to convert it to 3.5.
        context.Variables["Speed"] = "3.5";
        context.Variables["__fv/main/Counter"] = 7L;
        return context;
    }

    [Fact]
    public void LiteralConvertsToTheExpectedTypeBeforeItsOwn()
    {
        var context = CreateContext();

        // An expected type passed to Resolve wins over the literal's own Int type, so 5 comes back
        // as "5".
        Assert.Equal("5", LiteralValue.OfInt(5).Resolve(context, VarType.Str));
        Assert.Equal(5, LiteralValue.Of(VarType.Int, "5").Resolve(context));
    }

    [Fact]
    public void NodeOutRefReadsThePortVariable()
    {
        var context = CreateContext();
        var nodeId = Guid.NewGuid();
        // Node outputs are read from a variable named __port/{nodeId}/{port}. A default NodeOutRef
        // with no id or port resolves to null.
        context.Variables[$"__port/{nodeId}/Result"] = "12";
        var reference = new NodeOutRef { NodeId = nodeId, PortName = "Result" };

        Assert.Equal(12, reference.Resolve(context, VarType.Int));
        Assert.Equal("12", reference.Resolve(context));
        Assert.Null(new NodeOutRef().Resolve(context, VarType.Int));
    }

    [Fact]
    public void ResourceValueReadsVariablesAndHandsOtherKindsBack()
    {
        var context = CreateContext();
        var axis = new ResourceRef(ResourceKind.Unknown, Guid.NewGuid());

        Assert.Equal(3.5, ResourceValue.Of(Speed).Resolve(context, VarType.Real));
        Assert.Equal(7, ResourceValue.Of(Counter).Resolve(context, VarType.Int));
        // A reference of a non-variable kind is returned as the ResourceRef itself, with no
        // conversion to Int.
        Assert.Equal(axis, ResourceValue.Of(axis).Resolve(context, VarType.Int));
        Assert.Null(ResourceValue.Empty.Resolve(context));
    }

    [Fact]
    public void ExpressionGivesItsTextAndNoneGivesNull()
    {
        var context = CreateContext();

        Assert.Equal("a + 1", new ExpressionValue { Text = "a + 1" }.Resolve(context, VarType.Int));
        Assert.True(ParamValue.None.IsEmpty);
        Assert.Null(ParamValue.None.Resolve(context));
    }

    [Fact]
    public void ResolveVarTypeAsksTheVariableServiceOrTheProject()
    {
        var context = CreateContext();
        var service = new TestVariableService();
        service.Paths[Speed.Id] = "Global.Axis.Speed";
        service.Types["Global.Axis.Speed"] = VarType.Int;
        context.VariableService = service;
        var flow = new FlowDef { Name = "Main" };
        // The DataType " Float " is padded, and the test expects VarType.Double for it.
        flow.LocalVariables["t"] = new FlowVariable { Id = Counter.Id, Name = "Temp", DataType = " Float " };
        context.Project.DeviceFlows.Add(flow);

        // The service maps Speed's id to a path and the path to Int. Int is expected even though
        // the stored value is a string.
        Assert.Equal(VarType.Int, ResourceValue.Of(Speed).ResolveVarType(context));
        Assert.Equal(VarType.Double, ResourceValue.Of(Counter).ResolveVarType(context));
        // An id that neither the service nor the project knows is expected to fall back to Str.
        Assert.Equal(VarType.Str, ResourceValue.Of(new ResourceRef(ResourceKind.GlobalVariable, Guid.NewGuid())).ResolveVarType(context));
    }

    [Fact]
    public void ResolveNameOrDisplayFallsBackToTheReferenceText()
    {
        var context = CreateContext();
        var unknown = new ResourceRef(ResourceKind.GlobalVariable, Guid.NewGuid());

        Assert.Equal("Speed", ResourceValue.Of(Speed).ResolveNameOrDisplay(context));
        Assert.Equal(unknown.ToString(), ResourceValue.Of(unknown).ResolveNameOrDisplay(context));
    }

    [Fact]
    public void CompanionVariablesUseTheBaseNamePlusSuffix()
    {
        var context = CreateContext();
        var unknown = new ResourceRef(ResourceKind.GlobalVariable, Guid.NewGuid());

        context.SetVariable(ResourceValue.Of(Speed), "_Alarm", true);
        // The unknown reference has no name, so nothing is written. The count stays at 3: Speed,
        // the counter and Speed_Alarm.
        context.SetVariable(unknown, "_Alarm", true);

        Assert.Equal(true, context.Variables["Speed_Alarm"]);
        Assert.Equal(true, context.GetVariable(Speed, "_Alarm"));
        Assert.Null(context.ResolveVariableName(unknown, "_Alarm"));
        Assert.Equal(3, context.Variables.Count);
    }
}
