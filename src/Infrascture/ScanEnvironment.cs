using MessagePack;
using Messages.DataContracts;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class ScanEnvironment
    {
        /// <summary>
        /// Defaults apply when a payload omits these keys: the timeout starts at the scan settings'
        /// default of 3600, and incremental options are created so they are never null.
        /// </summary>
        public ScanEnvironment()
        {
            PreprocessingTimeout = ScanSettingsDefaults.PreprocessingTimeout;
            IncrementOptions = new IncrementOptions();
        }

        [Key("PreprocessingTimeout")]
        public int PreprocessingTimeout { get; set; }

        [Key("IgnoreLineNumbersOnDiff")]
        public bool IgnoreLineNumbersOnDiff { get; set; }

        [Key("IncrementOptions")]
        public IncrementOptions IncrementOptions { get; set; }

        [Key("IgnoreAdditionalConditionOnDiff")]
        public bool IgnoreAdditionalConditionOnDiff { get; set; }
    }
}
