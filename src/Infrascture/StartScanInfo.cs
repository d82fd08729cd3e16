/*
 * Bundles what a scan start needs: the scan result, its settings, a full-scan flag and the start
 * settings. The constructor parameters line up with keys 0 to 3 in the same order.
 */
using MessagePack;
using Messages.DataContracts;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class StartScanInfo
    {
        public StartScanInfo(ScanResult scanResult, IScanSettings settings, bool isFullScan, ScanStartSettings startSettings)
        {
            ScanResult = scanResult;
            Settings = settings;
            IsFullScan = isFullScan;
            StartSettings = startSettings;
        }

        [Key(0)]
        public ScanResult ScanResult { get; }

        [Key(1)]
        public IScanSettings Settings { get; }

        [Key(2)]
        public bool IsFullScan { get; }

        [Key(3)]
        public ScanStartSettings StartSettings { get; }
    }
}
