/*
 * PLC counterpart of ICommNodeService: channels are addressed by key and support connect,
 * disconnect and status checks, but reads and writes carry object values instead of byte arrays.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BRAVANIA.Core.Abstractions;

namespace BRAVANIA.Flow.Abstractions;
[Obsolete("SPI，建议通过 IFlowSystem 间接使用")]
public interface IPlcNodeService
{
    IReadOnlyList<PlcChannelDescriptor> GetChannels();

    Task ConnectAsync(string channelKey, CancellationToken ct = default);

    Task DisconnectAsync(string channelKey, CancellationToken ct = default);

    bool IsConnected(string channelKey);

    object Read(string channelKey, PlcReadItemDef item);

    void Write(string channelKey, PlcWriteItemDef item, object value);
}
