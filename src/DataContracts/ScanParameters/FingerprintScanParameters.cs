/*
 * Fingerprint scan options on CoreParametersBase: custom YARA rules and whether to use and check
 * them, a read-only collection of default fingerprints, and a default unit order string.
 */
using System.Collections.Generic;
using MessagePack;

namespace Messages.DataContracts.ScanParameters
{
    [MessagePackObject]
    public sealed class FingerprintScanParameters : CoreParametersBase
    {
        [Key("UseCustomYaraRules")]
        public bool UseCustomYaraRules { get; set; }

        [Key("CustomYaraRules")]
        public string CustomYaraRules { get; set; }

        [Key("DefaultFingerprints")]
        public IReadOnlyCollection<Fingerprint> DefaultFingerprints { get; set; }

        [Key("DefaultUnitOrder")]
        public string DefaultUnitOrder { get; set; }

        [Key("CheckYaraRules")]
        public bool CheckYaraRules { get; set; }
    }
}
