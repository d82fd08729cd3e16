/*
 * Broadcast message carrying a scan result id with an opaque byte payload. Its lone constructor
 * requires the caller to supply the message id.
 */
using System;
using MessagePack;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]    
    public sealed class IssuesUpdatedMessage : BroadcastMessage
    {
        [Key(1)]
        public Guid ScanResultId { get; }

        [Key(2)]
        public byte[] Data { get; }

        public IssuesUpdatedMessage(Guid id, Guid scanResultId, byte[] data) : base(id)
        {
            ScanResultId = scanResultId;
            Data = data;
        }
    }
}
