/*
 * Carries a whole scan result object together with the owning project id, rather than an id that
 * has to be looked up.
 */
using System;
using MessagePack;
using Messages.DataContracts;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class UpdateScanResultInfo
    {
        [SerializationConstructor]
        public UpdateScanResultInfo(ScanResult scanResult, Guid projectId)
        {
            ScanResult = scanResult;
            ProjectId = projectId;
        }

        [Key(0)]
        public ScanResult ScanResult { get; }

        [Key(1)]
        public Guid ProjectId { get; }
    }
}
