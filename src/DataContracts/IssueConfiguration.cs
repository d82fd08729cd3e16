using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts
{
    [MessagePackObject(keyAsPropertyName: true)]
    public sealed class IssueConfiguration : IssueStaticBase
    {
        public override IssueType IssueType => IssueType.Configuration;
    }
}
