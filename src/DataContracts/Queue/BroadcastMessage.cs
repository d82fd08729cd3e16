/*
 * Abstract base that only passes the id to MessageBase, grouping derived messages by this type
 * alone.
 */
using System;
using MessagePack;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public abstract class BroadcastMessage : MessageBase
    {
        [SerializationConstructor]
        protected BroadcastMessage(Guid id) : base(id)
        {
        }
    }
}
