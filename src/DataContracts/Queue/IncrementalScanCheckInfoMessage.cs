/*
 * Broadcast message linking a scan result to a previous scan result, together with a success flag
 * for the check between them.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public sealed class IncrementalScanCheckInfoMessage : BroadcastMessage
    {
        /// <summary>
        /// This is the only constructor, so callers must supply the message id themselves; keys 1
        /// to 3 follow MessageBase's key 0.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public IncrementalScanCheckInfoMessage(Guid id, Guid scanResultId, Guid previousScanResultId, bool isCheckSuccess) : base(id)
        {
            ScanResultId = scanResultId;
            PreviousScanResultId = previousScanResultId;
            IsCheckSuccess = isCheckSuccess;
        }

        [Key(1)]
        public Guid ScanResultId { get; }

        [Key(2)]
        public Guid PreviousScanResultId { get; }

        [Key(3)]
        public bool IsCheckSuccess { get; }
    }
}
