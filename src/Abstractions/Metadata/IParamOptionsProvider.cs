/*
 * Dynamic option sources: a named provider answers a query, and the registry resolves a nullable
 * provider by name.
 */
using System.Collections.Generic;

namespace BRAVANIA.Flow.Abstractions.Metadata;

/// <summary>参数选项列表的动态来源。</summary>
public interface IParamOptionsProvider
{
    string Name { get; }
    IReadOnlyList<ParamOptionInfo> Provide(ParamOptionsQuery query);
}

/// <summary>按名称查找选项来源。</summary>
public interface IParamOptionsProviderRegistry
{
    IParamOptionsProvider? Resolve(string name);
}
