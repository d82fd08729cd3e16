using System;
using System.Collections.Generic;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;

namespace Messages.DataContracts
{
    /// <summary>
    /// Root of the issue classes. MessagePack writes every heir as a string-keyed map whose
    /// "IssueType" key holds the kind; JSON carries the kind under "Class".
    /// </summary>
    public abstract class IssueBase
    {
        /// <summary>
        /// Maps each issue kind to its concrete class.
        /// </summary>
        public static IReadOnlyDictionary<IssueType, Type> SealedHeirs { get; } = new Dictionary<IssueType, Type>
        {
            [IssueType.Vulnerability] = typeof(IssueVulnerability),
            [IssueType.Weakness] = typeof(IssueWeakness),
            [IssueType.Configuration] = typeof(IssueConfiguration),
            [IssueType.Fingerprint] = typeof(IssueFingerprint),
            [IssueType.BlackBox] = typeof(IssueBlackBox),
            [IssueType.YaraMatch] = typeof(IssueYaraMatch),
        };

        /// <summary>
        /// Gets the kind of the issue, fixed by its class.
        /// </summary>
        [JsonProperty("Class")]
        public abstract IssueType IssueType { get; }

        public string Type { get; set; }

        public string GroupId { get; set; }

        /// <summary>
        /// Gets or sets the scan result in which the issue was found first.
        /// </summary>
        public Guid? IsNewInScanResultId { get; set; }
    }
}
