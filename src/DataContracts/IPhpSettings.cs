using MessagePack;

namespace Messages.DataContracts
{
    /// <summary>
    /// The PHP view of the scan settings.
    /// </summary>
    [Union(0, typeof(ScanSettings))]
    public interface IPhpSettings : ISourceScanSettings, ICommonSettings
    {
    }
}
