/*
 * Configuration-scan settings: an editable list of configuration files. Union tag 0 serializes
 * this interface as ScanSettings.
 */
using MessagePack;
using System.Collections.Generic;

namespace Messages.DataContracts
{
    [Union(0, typeof(ScanSettings))]
    public interface IConfigSettings : ISourceScanSettings, ICommonSettings
    {
        IList<string> ConfigurationFiles { get; set; }
    }

}
