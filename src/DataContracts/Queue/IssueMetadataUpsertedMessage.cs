/*
 * Broadcast message carrying one IssueBaseMetadata. The single-argument constructor generates the
 * message id, while serializers use the id-taking constructor so the id survives a round trip.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public sealed class IssueMetadataUpsertedMessage : BroadcastMessage
    {
        [Key(1)]
        public IssueBaseMetadata IssueMetadata { get; }

        public IssueMetadataUpsertedMessage(IssueBaseMetadata issueMetadata) : this(Guid.NewGuid(), issueMetadata)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public IssueMetadataUpsertedMessage(Guid id, IssueBaseMetadata issueMetadata) : base(id)
        {
            IssueMetadata = issueMetadata;
        }
    }
}
