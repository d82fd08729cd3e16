/*
 * Pairs a scan result with the settings to run it with when a scan is queued. Keys 0 and 1 fix the
 * order of the two values on the wire.
 */
using MessagePack;
using Messages.DataContracts;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class EnqueueScanInfo
    {
        [SerializationConstructor]
        public EnqueueScanInfo(ScanResult scanResult, IScanSettings settings)
        {
            ScanResult = scanResult;
            Settings = settings;
        }

        [Key(0)]
        public ScanResult ScanResult { get; }

        [Key(1)]
        public IScanSettings Settings { get; }
    }
}
