using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts
{
    /// <summary>
    /// A match of a Yara rule, with the rule's name.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public sealed class IssueYaraMatch : IssueStaticBase
    {
        public override IssueType IssueType => IssueType.YaraMatch;

        public string RuleName { get; set; }
    }
}
