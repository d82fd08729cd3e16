/*
 * Carries a project's policy rules as a single string, alongside the project id. This class does
 * not interpret the string's format.
 */
using System;
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class PoliciesInfo
    {
        [SerializationConstructor]
        public PoliciesInfo(string rules, Guid projectId)
        {
            Rules = rules;
            ProjectId = projectId;
        }

        [Key(0)]
        public string Rules { get; }

        [Key(1)]
        public Guid ProjectId { get; }
    }
}
