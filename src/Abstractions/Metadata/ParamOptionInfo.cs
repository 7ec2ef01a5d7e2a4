/*
 * A resolved option entry with optional metadata; DisplayLabel shows Label, or Value when Label is
 * null or whitespace.
 */
using System.Collections.Generic;

namespace BRAVANIA.Flow.Abstractions.Metadata;

public sealed class ParamOptionInfo
{
    public string Value { get; set; } = string.Empty;
    public string? Label { get; set; }
    public string? Icon { get; set; }
    public string? Description { get; set; }
    public IReadOnlyDictionary<string, object?>? Metadata { get; set; }

    public string DisplayLabel => string.IsNullOrWhiteSpace(Label) ? Value : Label!;
}
