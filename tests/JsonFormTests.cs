/*
 * Checks the $kind JSON form that ParamValueJsonConverter gives parameter values: each kind
 * round-trips, empty, unknown and unsupported values behave as set out, and the wait-condition
 * codec round-trips a binding.
 */
using BRAVANIA.Core.Resources;
using BRAVANIA.Flow.Abstractions;
using BRAVANIA.Flow.Abstractions.Values;
using BRAVANIA.Flow.Serialization;
using BRAVANIA.Plugin.SDK.Flow;
using BRAVANIA.Variable.Models;
using Newtonsoft.Json;

namespace Flow.Tests;

public class JsonFormTests
{
    private static readonly JsonSerializerSettings Settings = new() { Converters = { new ParamValueJsonConverter() } };

    /// <summary>
    /// A ParamValue subclass the converter has no kind for, showing that writing it is refused.
    /// </summary>
    private sealed class OtherValue : ParamValue
    {
        public override bool IsEmpty => false;
        public override object? Resolve(IFlowContext context, VarType? expected = null) => null;
    }

    /// <summary>
    /// Writes and reads back with the same settings, so both directions of the converter are
    /// exercised.
    /// </summary>
    private static ParamValue? RoundTrip(ParamValue value) =>
        JsonConvert.DeserializeObject<ParamValue>(JsonConvert.SerializeObject(value, Settings), Settings);

    [Fact]
    public void EachKindRoundTrips()
    {
        var nodeId = Guid.NewGuid();
        var resource = new ResourceRef(ResourceKind.FlowVariable, Guid.NewGuid());

        // A literal keeps its type and value: Int 60 comes back as the int 60.
        var literal = Assert.IsType<LiteralValue>(RoundTrip(LiteralValue.Of(VarType.Int, 60)));
        var nodeOut = Assert.IsType<NodeOutRef>(RoundTrip(new NodeOutRef { NodeId = nodeId, PortName = "Result" }));
        var resourceValue = Assert.IsType<ResourceValue>(RoundTrip(ResourceValue.Of(resource)));
        var expression = Assert.IsType<ExpressionValue>(RoundTrip(new ExpressionValue { Text = "a * 2" }));

        Assert.Equal(VarType.Int, literal.Type);
        Assert.Equal(60, literal.Value);
        Assert.Equal((nodeId, "Result"), (nodeOut.NodeId, nodeOut.PortName));
        Assert.Equal(resource, resourceValue.Ref);
        Assert.Equal("a * 2", expression.Text);
    }

    [Fact]
    public void EmptyUnknownAndUnsupportedValues()
    {
        var id = Guid.NewGuid();
        // A kind name outside ResourceKind reads as Unknown, with the ID kept.
        var robot = JsonConvert.DeserializeObject<ParamValue>($$"""{"$kind":"Resource","kind":"Robot","id":"{{id}}"}""", Settings);

        // An empty resource value is written as JSON null.
        Assert.Equal("null", JsonConvert.SerializeObject(ResourceValue.Empty, Settings));
        Assert.Equal(new ResourceRef(ResourceKind.Unknown, id), Assert.IsType<ResourceValue>(robot).Ref);
        // An unknown $kind reads as null rather than throwing.
        Assert.Null(JsonConvert.DeserializeObject<ParamValue>("""{"$kind":"Script","text":"x"}""", Settings));
        // Writing an unsupported subclass throws JsonSerializationException.
        Assert.Throws<JsonSerializationException>(() => JsonConvert.SerializeObject(new OtherValue(), Settings));
    }

    [Fact]
    public void WaitConditionCodecRoundTripsABindingAndRefusesBlankText()
    {
        var di = new ResourceRef(ResourceKind.Variable, Guid.NewGuid());
        var binding = new ContinuousMoveWaitConditionBinding
        {
            Mode = "DI",
            Di = ResourceValue.Of(di),
            DiExpectedValue = new ContinuousMoveWaitParameterBinding { Source = "Literal", Value = LiteralValue.OfBool(true) }
        };

        var read = ContinuousMoveWaitConditionCodec.Deserialize(ContinuousMoveWaitConditionCodec.Serialize(binding))!;

        Assert.Equal("DI", read.Mode);
        Assert.Equal(di, read.Di!.Ref);
        Assert.Equal(true, Assert.IsType<LiteralValue>(read.DiExpectedValue!.Value).Value);
        // Blank text is refused with ArgumentException rather than read as no binding.
        Assert.Throws<ArgumentException>(() => ContinuousMoveWaitConditionCodec.Deserialize(" "));
    }
}
