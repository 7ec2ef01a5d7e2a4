namespace BRAVANIA.Equipment.Operation;

/// <summary>命令来源；仅随上下文传递。</summary>
public sealed class CommandSource
{
}
