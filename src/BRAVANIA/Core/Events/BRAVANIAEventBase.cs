namespace BRAVANIA.Core.Events;

/// <summary>事件总线上所有事件的基类。</summary>
public abstract class BRAVANIAEventBase
{
}
