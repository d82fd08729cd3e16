/*
 * Identifies the issue set of one scan result within a project by two ids, keyed 0 and 1 for
 * MessagePack.
 */
using System;
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class IssuesInfo
    {
        [SerializationConstructor]
        public IssuesInfo(Guid scanResultId, Guid projectId)
        {
            ScanResultId = scanResultId;
            ProjectId = projectId;
        }

        [Key(0)]
        public Guid ScanResultId { get; }

        [Key(1)]
        public Guid ProjectId { get; }
    }
}
