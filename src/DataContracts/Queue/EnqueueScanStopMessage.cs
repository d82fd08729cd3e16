/*
 * Broadcast message wrapping one scan result. The one-argument constructor assigns a fresh message
 * id, and the other keeps a given one.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public sealed class EnqueueScanStopMessage : BroadcastMessage
    {
        [Key(1)]
        public ScanResult ScanResult { get; }

        public EnqueueScanStopMessage(ScanResult scanResult) : this(Guid.NewGuid(), scanResult)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public EnqueueScanStopMessage(Guid id, ScanResult scanResult) : base(id)
        {
            ScanResult = scanResult;
        }
    }
}
