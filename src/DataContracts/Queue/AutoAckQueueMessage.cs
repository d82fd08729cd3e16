/*
 * Abstract message base that adds nothing beyond MessageBase, so derived messages are grouped only
 * by inheriting it.
 */
using System;
using MessagePack;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public abstract class AutoAckQueueMessage : MessageBase
    {
        [SerializationConstructor]
        protected AutoAckQueueMessage(Guid id) : base(id)
        {
        }
    }
}
