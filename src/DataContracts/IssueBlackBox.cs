using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts
{
    [MessagePackObject(keyAsPropertyName: true)]
    public sealed class IssueBlackBox : IssueBase
    {
        public override IssueType IssueType => IssueType.BlackBox;
    }
}
