/*
 * Lookup contract over NodeDescriptor by type string or CLR type, with nullable results, a full
 * list, and an assembly scan entry point.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace BRAVANIA.Flow.Abstractions.Metadata;

/// <summary>节点元数据目录。</summary>
public interface INodeMetadataCatalog
{
    NodeDescriptor? GetByNodeType(string nodeType);
    NodeDescriptor? GetByClrType(Type clrType);
    IReadOnlyList<NodeDescriptor> All { get; }
    void ScanAssemblies(IEnumerable<Assembly> assemblies);
}
