/*
 * Switches for the binary scan. MessagePack Union tag 0 maps this interface to ScanSettings when
 * it is serialized.
 */
using MessagePack;

namespace Messages.DataContracts
{
    [Union(0, typeof(ScanSettings))]
    public interface IBinarySettings : ISourceScanSettings, ICommonSettings
    {
        bool IsUseIssueScan { get; set; }
        bool IsUseTaintScan { get; set; }
        bool IsUsePatternmatchingScan { get; set; }
    }

}
