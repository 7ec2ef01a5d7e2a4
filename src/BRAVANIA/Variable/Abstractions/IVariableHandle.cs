namespace BRAVANIA.Variable.Abstractions;

/// <summary>只读变量句柄；Dispose 前持有。</summary>
public interface IVariableHandle : IDisposable
{
}
