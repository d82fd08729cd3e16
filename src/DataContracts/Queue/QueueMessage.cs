/*
 * Abstract base that only forwards the id to MessageBase; ActiveScansChanged and
 * DequeueScanMessage derive from it.
 */
using System;
using MessagePack;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public abstract class QueueMessage : MessageBase
    {
        [SerializationConstructor]
        protected QueueMessage(Guid id) : base(id)
        {
        }
    }
}
