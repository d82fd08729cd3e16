/*
 * Configuration scan options: ScanParametersBase plus the sequence of configuration files to scan.
 */
using System.Collections.Generic;
using MessagePack;

namespace Messages.DataContracts.ScanParameters
{
    [MessagePackObject]
    public sealed class ConfigurationScanParameters : ScanParametersBase
    {
        [Key("ConfFiles")]
        public IEnumerable<string> ConfFiles { get; set; }
    }
}
