/*
 * Requests removal of a scan result within a project. DeleteGroup defaults to false, so callers
 * that pass only the two ids leave the group flag off. The flag travels at key 2.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class DeleteScanResultInfo
    {
        [JsonConstructor, SerializationConstructor]
        public DeleteScanResultInfo(Guid scanResultId, Guid projectId, bool deleteGroup = false)
        {
            ScanResultId = scanResultId;
            ProjectId = projectId;
            DeleteGroup = deleteGroup;
        }

        [Key(0)] 
        public Guid ScanResultId { get; }

        [Key(1)] 
        public Guid ProjectId { get; }

        [Key(2)]
        public bool DeleteGroup { get; }
    }
}
