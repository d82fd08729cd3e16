/*
 * Broadcast message pairing a scan result id with one delta item. The short constructor creates a
 * new message id, and the other restores an existing one.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public sealed class DeltaMessage : BroadcastMessage
    {
        [Key(1)]
        public Guid ScanResultId { get; }

        [Key(2)]
        public DeltaItem Delta { get; }

        public DeltaMessage(Guid scanResultId, DeltaItem delta) : this(Guid.NewGuid(), scanResultId, delta)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public DeltaMessage(Guid id, Guid scanResultId, DeltaItem delta) : base(id)
        {
            ScanResultId = scanResultId;
            Delta = delta;
        }
    }
}
