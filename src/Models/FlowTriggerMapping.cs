/*
 * Holds one trigger's settings: a variable path, the value to match, the target flow Id, a 200 ms
 * default debounce, and enable and rising-edge flags.
 */
namespace BRAVANIA.Flow.Models;

public class FlowTriggerMapping
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Name { get; set; } = string.Empty;
    public string VariablePath { get; set; } = string.Empty;
    public string TriggerValue { get; set; } = string.Empty;
    public Guid FlowId { get; set; }
    public int DebounceMs { get; set; } = 200;
    public bool Enabled { get; set; } = true;
    public bool RisingEdgeOnly { get; set; }
}
