/*
 * Registry contract for node types: register by generic or CLR type, create instances from a type
 * string, and run DiscoverNodes, which returns a count.
 */
using System;
using System.Collections.Generic;
using BRAVANIA.Flow.Abstractions;

namespace BRAVANIA.Flow.Abstractions;

public interface IFlowNodeRegistry
{
    IReadOnlyCollection<FlowNodeRegistration> Registrations { get; }
    void RegisterNode<T>() where T : class, IFlowNode;
    void RegisterNode(Type nodeClrType);
    bool TryCreateNode(string nodeType, out IFlowNode? node);

    int DiscoverNodes();
}
