/*
 * Options for a dependency-check scan: whether its data auto-updates, three update URLs (base,
 * modified, RetireJs) and the local database folder. It extends ScanParametersBase only, so the
 * core options are absent.
 */
using MessagePack;

namespace Messages.DataContracts.ScanParameters
{
    [MessagePackObject]
    public sealed class DependencyCheckScanParameters : ScanParametersBase
    {
        [Key("IsDependencyCheckAutoUpdateEnabled")]
        public bool IsDependencyCheckAutoUpdateEnabled { get; set; }

        [Key("DependencyCheckAutoUpdateBaseUrl")]
        public string DependencyCheckAutoUpdateBaseUrl { get; set; }

        [Key("DependencyCheckAutoUpdateModifiedUrl")]
        public string DependencyCheckAutoUpdateModifiedUrl { get; set; }

        [Key("DependencyCheckAutoUpdateRetireJsUrl")]
        public string DependencyCheckAutoUpdateRetireJsUrl { get; set; }

        [Key("DependencyCheckDataBaseFolder")]
        public string DependencyCheckDataBaseFolder { get; set; }
    }
}
