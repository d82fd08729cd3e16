namespace Messages.AI2
{
    /// <summary>
    /// Fingerprinting options: custom Yara rules come from CustomYaraRules, and the default rule
    /// set is switched on or off by UseDefaultFingerprints.
    /// </summary>
    public sealed class FingerprintParameters : CoreParametersBase
    {
        /// <summary>
        /// A flag determining whether we want to use user browsed yara rules (if true) or otherwise (if false) pre generated yara rules
        /// </summary>
        public bool UseCustomYaraRules { get; set; }
        /// <summary>
        /// A flag determining whether we want to use default yara fingerprinting
        /// </summary>
        public bool UseDefaultFingerprints { get; set; }

        /// <summary>
        /// A Yara rule definition in a form of a 'one big' string
        /// </summary>
        public string CustomYaraRules { get; set; }
        /// <summary>
        /// A flag determining whether we want to check the yara rule validity only 
        /// </summary>
        public bool CheckYaraRules { get; set; }
    }
}
