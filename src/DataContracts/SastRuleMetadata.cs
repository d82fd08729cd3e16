/*
 * Metadata for one SAST rule. Key, issue type, level, title and description are fixed at
 * construction, while CveId, CweId, Nist and Cvss can be set afterwards. MessagePack stores all
 * nine values at keys 0 to 8.
 */
using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts
{
#pragma warning disable CS0618 // Type or member is obsolete
    [MessagePackObject]
    public sealed class SastRuleMetadata
#pragma warning restore CS0618 // Type or member is obsolete
    {
        public SastRuleMetadata(string key, IssueType issueType, IssueLevel level, string title, string description)
        {
            this.Key = key;
            this.IssueType = issueType;
            this.Level = level;
            this.Title = title;
            this.Description = description;
        }

        [Key(0)]
        public string Key { get; }

        [Key(1)]
        public IssueType IssueType { get; }

        [Key(2)]
        public IssueLevel Level { get; }

        [Key(3)]
        public string Title { get; }

        [Key(4)]
        public string Description { get; }

        [Key(5)]
        public string CveId { get; set; }

        [Key(6)]
        public string CweId { get; set; }

        [Key(7)]
        public string Nist { get; set; }

        [Key(8)]
        public CvssData Cvss { get; set; }
    }
}
