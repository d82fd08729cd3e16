using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts
{
    [MessagePackObject(keyAsPropertyName: true)]
    public sealed class IssueYaraMatch : IssueStaticBase
    {
        public override IssueType IssueType => IssueType.YaraMatch;

        public string RuleName { get; set; }
    }
}
