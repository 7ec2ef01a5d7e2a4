namespace BRAVANIA.Flow.Models;

/// <summary>
/// Normal is the default value, since it is the first member.
/// </summary>
public enum SoftwareShutdownReason
{
    /// <summary>
    /// 正常关机。
    /// </summary>
    Normal,

    /// <summary>
    /// 异常关机。
    /// </summary>
    Abnormal
}
