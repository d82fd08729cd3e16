/*
 * Carries a batch of issues for one project in JSON form. The sequence is stored as given and is
 * enumerated when it is serialised, not in the constructor.
 */
using System;
using System.Collections.Generic;
using Messages.Converters;
using Messages.DataContracts;
using Newtonsoft.Json;

namespace Messages.Infrascture
{
    public sealed class AddIssuesInfo
    {
        public AddIssuesInfo(IEnumerable<IssueBase> issues, Guid projectId)
        {
            Issues = issues;
            ProjectId = projectId;
        }

        [JsonConverter(typeof(IssueTypeConverter))]
        public IEnumerable<IssueBase> Issues { get; }

        public Guid ProjectId { get; }
    }
}
