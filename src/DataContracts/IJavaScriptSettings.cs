/*
 * JavaScript settings. Both members are Obsolete and JsonIgnore, so Newtonsoft skips them and any
 * use raises a compiler warning.
 */
using MessagePack;
using Newtonsoft.Json;
using System;

namespace Messages.DataContracts
{
    [Union(0, typeof(ScanSettings))]
    public interface IJavaScriptSettings : ISourceScanSettings, ICommonSettings
    {
        [Obsolete("not currently used"), JsonIgnore]
        string JavaScriptProjectFile { get; set; }

        [Obsolete("not currently used"), JsonIgnore]
        string JavaScriptProjectFolder { get; set; }
    }

}
