/*
 * Reports the outcome of an incremental-scan check for a scan result and its previous result as a
 * success flag. MessagePack reads the three values by position, 0 to 2, through the marked
 * constructor.
 */
using System;
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class IncrementalScanCheckInfo
    {
        [SerializationConstructor]
        public IncrementalScanCheckInfo(Guid scanResultId, Guid previousScanResultId, bool isCheckSuccess)
        {
            ScanResultId = scanResultId;
            PreviousScanResultId = previousScanResultId;
            IsCheckSuccess = isCheckSuccess;
        }

        [Key(0)]
        public Guid ScanResultId { get; }

        [Key(1)]
        public Guid PreviousScanResultId { get; }

        [Key(2)]
        public bool IsCheckSuccess { get; }
    }
}
