/*
 * Looks up global variables, by ID as a snapshot or by path as a definition.
 */
using BRAVANIA.Variable.Models;

namespace BRAVANIA.Variable.Abstractions;

/// <summary>全局变量服务；查不到时返回 null。</summary>
public interface IVariableService
{
    VariableSnapshot? GetById(Guid id);

    VariableDef? GetDef(string path);
}
