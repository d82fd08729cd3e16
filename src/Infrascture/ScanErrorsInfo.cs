/*
 * Identifies the scan errors that belong to one scan result in a project: the scan result id at
 * key 0 and the project id at key 1.
 */
using System;
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class ScanErrorsInfo
    {
        [SerializationConstructor]
        public ScanErrorsInfo(Guid scanResultId, Guid projectId)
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
