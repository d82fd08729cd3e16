/*
 * Broadcast message carrying one IssueDescriptionBase. The single-argument constructor generates
 * the message id, while serializers use the id-taking constructor so a deserialized message keeps
 * its id.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public sealed class IssueDescriptionUpsertedMessage : BroadcastMessage
    {
        [Key(1)]
        public IssueDescriptionBase IssueDescription { get; }

        public IssueDescriptionUpsertedMessage(IssueDescriptionBase issueDescription) : this(Guid.NewGuid(), issueDescription)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public IssueDescriptionUpsertedMessage(Guid id, IssueDescriptionBase issueDescription) : base(id)
        {
            IssueDescription = issueDescription;
        }
    }
}
