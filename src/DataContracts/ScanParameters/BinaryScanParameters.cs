/*
 * Options for a binary scan built on CoreParametersBase: a sequence of entry points, the SargNum,
 * SargLen and BbAddresses values, and three flags selecting issue, taint and pattern-matching
 * scans.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MessagePack;

namespace Messages.DataContracts.ScanParameters
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed.")]
    [MessagePackObject]
    public sealed class BinaryScanParameters : CoreParametersBase
    {
        [Key("EntryPoints")]
        public IEnumerable<EntryPoint> EntryPoints { get; set; }

        [Key("SargNum")]
        public int SargNum { get; set; }

        [Key("SargLen")]
        public int SargLen { get; set; }

        [Key("BbAddresses")]
        public string[] BbAddresses { get; set; }

        /// <summary>
        /// The three Use flags are independent booleans, so any combination of them, including
        /// none, can be set.
        /// </summary>
        [Key("UseIssueScan")]
        public bool UseIssueScan { get; set; }

        [Key("UseTaintScan")]
        public bool UseTaintScan { get; set; }

        [Key("UsePatternmatchingScan")]
        public bool UsePatternmatchingScan { get; set; }
    }
}
