/*
 * Issue metadata that adds CweId, OwaspId, PciId and Nist strings at MessagePack keys 3 to 6,
 * after the base key, type and level at keys 0 to 2, all set once through the constructor.
 */
using Messages.DataContracts.Enums;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public sealed class IssueMetadata : IssueBaseMetadata
    {
        [SerializationConstructor]
        public IssueMetadata(
                    string key,
            IssueType issueType,
            IssueLevel level,
            string cweId,
            string owaspId,
            string pciId,
            string nist)
            : base(key, issueType, level)
        {
            this.OwaspId = owaspId;
            this.CweId = cweId;
            this.PciId = pciId;
            this.Nist = nist;
        }

        [Key(3)]
        public string CweId { get; }

        [Key(4)]
        public string OwaspId { get; }

        [Key(5)]
        public string PciId { get; }

        [Key(6)]
        public string Nist { get; }
    }
}
