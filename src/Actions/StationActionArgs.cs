namespace BRAVANIA.Flow.Actions;

/// <summary>抽真空动作参数。</summary>
public sealed record EvacuateArgs(
    double TargetPressurePa = 0,
    int TimeoutSec = 60,
    double SettleSec = 0);

/// <summary>换气动作参数。</summary>
public sealed record VentArgs(
    double TargetPressurePa = 80000,
    int TimeoutSec = 30,
    double SettleSec = 0);

/// <summary>循环充放气参数。</summary>
public sealed record PurgeArgs(
    int CycleCount,
    double TargetPressurePa,
    int TimeoutSec,
    double SettleSec);

/// <summary>保压检漏参数。</summary>
public sealed record LeakCheckArgs(
    double EvacuateSec,
    double HoldSec,
    double TargetPressurePa);
