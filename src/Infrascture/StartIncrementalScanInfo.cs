/*
 * Holds what is needed to start an incremental scan: the new scan result, the id of the previous
 * scan result, the scan settings and the start settings. The nested ScanStartSettings is
 * serialised inside key 3 with its own keys 0 to 4.
 */
using System;
using MessagePack;
using Messages.DataContracts;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class StartIncrementalScanInfo
    {
        [SerializationConstructor]
        public StartIncrementalScanInfo(ScanResult scanResult, Guid previousScanResultId, IScanSettings settings, ScanStartSettings startSettings)
        {
            ScanResult = scanResult;
            PreviousScanResultId = previousScanResultId;
            Settings = settings;
            StartSettings = startSettings;
        }

        [Key(0)]
        public ScanResult ScanResult { get; }

        [Key(1)]
        public Guid PreviousScanResultId { get; }

        [Key(2)]
        public IScanSettings Settings { get; }

        [Key(3)]
        public ScanStartSettings StartSettings { get; }
    }
}
