/*
 * Declares the communication contract that flow nodes use against named channels: list the
 * channels, connect or disconnect one by key, check the link, then read or write item definitions
 * as raw byte arrays. Each read and write has a form with a CancellationToken and a form without
 * one. One pair of reads also takes delimiters, a loop-wait flag and a millisecond timeout.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BRAVANIA.Core.Abstractions;

namespace BRAVANIA.Flow.Abstractions;
[Obsolete("SPI，建议通过 IFlowSystem 间接使用")]
public interface ICommNodeService
{
    IReadOnlyList<CommChannelDescriptor> GetChannels();

    Task ConnectAsync(string channelKey, CancellationToken ct = default);

    Task DisconnectAsync(string channelKey, CancellationToken ct = default);

    bool IsConnected(string channelKey);

    byte[] Read(string channelKey, CommReadItemDef item);

    byte[] Read(string channelKey, CommReadItemDef item, CancellationToken ct);

    byte[] Read(
        string channelKey,
        CommReadItemDef item,
        string startDelimiter,
        string endDelimiter,
        bool loopWait,
        int timeoutMs);

    byte[] Read(
        string channelKey,
        CommReadItemDef item,
        string startDelimiter,
        string endDelimiter,
        bool loopWait,
        int timeoutMs,
        CancellationToken ct);

    void Write(string channelKey, CommWriteItemDef item, byte[] value);

    void Write(string channelKey, CommWriteItemDef item, byte[] value, CancellationToken ct);
}
