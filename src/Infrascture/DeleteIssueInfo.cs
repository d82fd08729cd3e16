/*
 * Names an issue to delete and its project by id. The single constructor is marked for both
 * Json.NET and MessagePack, so both serializers build it the same way.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class DeleteIssueInfo
    {
        [JsonConstructor, SerializationConstructor]
        public DeleteIssueInfo(Guid issueId, Guid projectId)
        {
            IssueId = issueId;
            ProjectId = projectId;
        }

        [Key(0)]
        public Guid IssueId { get; }

        [Key(1)]
        public Guid ProjectId { get; }
    }
}
