/*
 * Carries a scan result together with its scan settings and the owning project's id. MessagePack
 * writes it as a three-element array in key order, so reordering the keys breaks payloads already
 * produced.
 */
using System;
using MessagePack;
using Messages.DataContracts;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class AddScanResultInfo
    {
        [SerializationConstructor]
        public AddScanResultInfo(ScanResult scanResult, IScanSettings settings, Guid projectId)
        {
            ScanResult = scanResult;
            Settings = settings;
            ProjectId = projectId;
        }

        [Key(0)]
        public ScanResult ScanResult { get; }

        [Key(1)]
        public IScanSettings Settings { get; }

        [Key(2)]
        public Guid ProjectId { get; }

    }
}
