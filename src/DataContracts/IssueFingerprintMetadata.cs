using System.Diagnostics;
using Messages.DataContracts.Enums;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts
{
    /// <summary>
    /// Metadata for open-source component findings. Keys 3 to 6 follow the base keys 0 to 2.
    /// </summary>
    [DebuggerDisplay("ComponentName = {ComponentName}, Key = {Key}")]
    [MessagePackObject]
    public sealed class IssueFingerprintMetadata : IssueBaseMetadata
    {
        /// <summary>
        /// JSON deserialization wants to map these arguments onto members
        /// --> CA1801: Review unused parameters
        /// </summary>
        [SerializationConstructor]
        public IssueFingerprintMetadata(
            string key,
            IssueType issueType,
            IssueLevel level,
            string componentName,
            string cveId,
            string cweId,
            CvssData cvss)
            : base(key, IssueType.Fingerprint, level)
        {
            // The issueType argument is ignored, because the base always receives
            // IssueType.Fingerprint.
            this.ComponentName = componentName;
            this.CveId = cveId;
            this.CweId = cweId;
            this.Cvss = cvss;
        }

        [Key(3)]
        public string ComponentName { get; }

        [Key(4)]
        public string CveId { get; }

        [Key(5)]
        public string CweId { get; }

        [Key(6)]
        public CvssData Cvss { get; }
    }
}
