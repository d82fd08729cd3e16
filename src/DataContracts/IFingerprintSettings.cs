/*
 * Fingerprint settings: a CustomYaraRules string plus switches for default fingerprints and custom
 * rules. Union tag 0 maps this interface to ScanSettings.
 */
using MessagePack;

namespace Messages.DataContracts
{
    [Union(0, typeof(ScanSettings))]
    public interface IFingerprintSettings : ISourceScanSettings, ICommonSettings
    {
        string CustomYaraRules { get; set; }

        bool UseDefaultFingerprints { get; set; }

        bool UseCustomYaraRules { get; set; }
    }
}
