namespace BRAVANIA.Flow.Abstractions;

// ============================================================================
// PLC Read Target
// ============================================================================

/// <summary>
/// Target type for PLC read operations
/// </summary>
public enum PlcReadTargetType
{
    /// <summary>Write to flow variable</summary>
    FlowVariable = 0,

    /// <summary>Write to global variable</summary>
    GlobalVariable = 1
}

// ============================================================================
// PLC Write Source
// ============================================================================

/// <summary>
/// Source type for PLC write operations
/// </summary>
public enum PlcWriteSourceType
{
    /// <summary>Constant value</summary>
    Constant = 0,

    /// <summary>Read from flow variable</summary>
    FlowVariable = 1,

    /// <summary>Read from global variable</summary>
    GlobalVariable = 2
}
