/*
 * Options for a black-box scan of a site: scan level, target site, custom headers, authentication,
 * config path, proxy settings and bind address. It derives from ScanParametersBase directly, so it
 * lacks the CoreParametersBase options such as AnalysisType.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MessagePack;
using Messages.AI2;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts.ScanParameters
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed.")]
    [MessagePackObject]
    public sealed class BlackBoxScanParameters : ScanParametersBase
    {
        [Key("Level")]
        public BlackBoxScanLevel Level { get; set; }

        [Key("Site")]
        public string Site { get; set; }

        [Key("CustomHeaders")]
        public IList<string[]> CustomHeaders { get; set; }

        [Key("Authentication")]
        public BlackBoxAuthentication Authentication { get; set; }

        [Key("ConfigPath")]
        public string ConfigPath { get; set; }

        [Key("ProxySettings")]
        public BlackBoxProxySettings ProxySettings { get; set; }

        [Key("BindAddress")]
        public string BindAddress { get; set; }
    }
}
