/*
 * Dependency-check settings: an auto-update switch, base, modified and
 * DependencyCheckAutoUpdateRetireJsUrl update addresses, and a local database folder. MessagePack
 * Union tag 0 maps this interface to ScanSettings.
 */
using MessagePack;

namespace Messages.DataContracts
{
    [Union(0, typeof(ScanSettings))]
    public interface IDependencyCheckSettings : ISourceScanSettings, ICommonSettings
    {
        bool IsDependencyCheckAutoUpdateEnabled { get; set; }
        string DependencyCheckAutoUpdateBaseUrl { get; set; }
        string DependencyCheckAutoUpdateModifiedUrl { get; set; }

        string DependencyCheckDataBaseFolder { get; set; }

        string DependencyCheckAutoUpdateRetireJsUrl { get; set; }
    }

}
