/*
 * Broadcast message pairing a project id with a scan result id. The two-argument constructor
 * assigns a new message id via Guid.NewGuid, while the three-argument one, marked for both
 * serializers, restores the id from stored data.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public sealed class FinishChangingIssuesStatesMessage : BroadcastMessage
    {
        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public Guid ScanResultId { get; }

        public FinishChangingIssuesStatesMessage(Guid projectId, Guid scanResultId) : this(Guid.NewGuid(), projectId, scanResultId)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public FinishChangingIssuesStatesMessage(Guid id, Guid projectId, Guid scanResultId) : base(id)
        {
            ProjectId = projectId;
            ScanResultId = scanResultId;
        }
    }
}
