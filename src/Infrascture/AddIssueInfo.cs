/*
 * Pairs one issue with the project it belongs to for JSON transport. IssueTypeConverter controls
 * how the IssueBase value is written and read.
 */
using System;
using Messages.Converters;
using Messages.DataContracts;
using Newtonsoft.Json;

namespace Messages.Infrascture
{
    public sealed class AddIssueInfo
    {
        public AddIssueInfo(IssueBase issue, Guid projectId)
        {
            Issue = issue;
            ProjectId = projectId;
        }

        [JsonConverter(typeof(IssueTypeConverter))]
        public IssueBase Issue { get; }

        public Guid ProjectId { get; }
    }
}
