/*
 * Identifies a single scan result by its id and its project's id. Both are read-only, and
 * MessagePack binds them through the marked constructor.
 */
using System;
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class ScanResultInfo
    {
        [SerializationConstructor]
        public ScanResultInfo(Guid scanResultId, Guid projectId)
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
