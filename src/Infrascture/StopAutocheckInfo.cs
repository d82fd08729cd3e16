/*
 * Immutable MessagePack message that holds a project id and a scan result id. Both are assigned by
 * the serialization constructor and stored at keys 0 and 1.
 */
using MessagePack;
using Messages.DataContracts;
using System;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class StopAutocheckInfo
    {
        [SerializationConstructor]
        public StopAutocheckInfo(Guid projectId, Guid scanResultId)
        {
            ProjectId = projectId;
            ScanResultId = scanResultId;
        }

        [Key(0)]
        public Guid ProjectId { get; }

        [Key(1)]
        public Guid ScanResultId { get; }
    }
}
