/*
 * Generic envelope that pairs an id with any payload. T must itself be serialisable by MessagePack
 * for the envelope to be serialisable.
 */
using System;
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class DataInfo<T>
    {
        [Key(0)]
        public Guid Id { get; }

        [Key(1)]
        public T Data { get; }

        [SerializationConstructor]
        public DataInfo(Guid id, T data)
        {
            Id = id;
            Data = data;
        }
    }
}
