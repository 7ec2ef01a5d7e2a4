namespace BRAVANIA.Flow.Abstractions;

// ============================================================================
// Comm Read Target
// ============================================================================

/// <summary>
/// Target type for comm read operations
/// </summary>
public enum CommReadTargetType
{
    /// <summary>Write to flow variable</summary>
    FlowVariable = 0,

    /// <summary>Write to global variable</summary>
    GlobalVariable = 1
}

// ============================================================================
// Comm Write Source
// ============================================================================

/// <summary>
/// Source type for comm write operations
/// </summary>
public enum CommWriteSourceType
{
    /// <summary>Constant value</summary>
    Constant = 0,

    /// <summary>Read from flow variable</summary>
    FlowVariable = 1,

    /// <summary>Read from global variable</summary>
    GlobalVariable = 2
}
