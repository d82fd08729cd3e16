/*
 * Root message type: it holds the Guid id under MessagePack key 0, so subclasses number their keys
 * from 1.
 */
using System;
using MessagePack;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public abstract class MessageBase : IMessageBase
    {
        [Key(0)]
        public Guid Id { get; private set; }

        /// <summary>
        /// Reading or writing the interface's SessionId reads or replaces Id; IgnoreMember keeps
        /// this alias out of serialized data.
        /// </summary>
        [IgnoreMember]
        Guid IMessageBase.SessionId
        {
            get => Id;
            set => Id = value;
        }

        protected MessageBase(Guid id)
        {
            Id = id;
        }
    }
}
