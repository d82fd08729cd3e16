using System.Collections.Generic;
using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts
{
    /// <summary>
    /// A known component found by its fingerprint, with its name and version.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public sealed class IssueFingerprint : IssueBase
    {
        public override IssueType IssueType => IssueType.Fingerprint;

        public IEnumerable<string> FingerprintIds { get; set; }

        public string ComponentName { get; set; }

        public string ComponentVersion { get; set; }
    }
}
