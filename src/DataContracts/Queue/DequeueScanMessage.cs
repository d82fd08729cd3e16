/*
 * Queue message naming one scan result by id. The one-argument constructor generates the message
 * id itself.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public sealed class DequeueScanMessage : QueueMessage
    {
        [Key(1)]
        public Guid ScanResultId { get; }

        public DequeueScanMessage(Guid scanResultId) : this(Guid.NewGuid(), scanResultId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public DequeueScanMessage(Guid id, Guid scanResultId) : base(id)
        {
            ScanResultId = scanResultId;
        }
    }
}
