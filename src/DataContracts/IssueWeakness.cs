using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts
{
    [MessagePackObject(keyAsPropertyName: true)]
    public sealed class IssueWeakness : IssueBase
    {
        public override IssueType IssueType => IssueType.Weakness;
    }
}
