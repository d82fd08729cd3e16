using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts
{
    /// <summary>
    /// An issue found by a web (BlackBox) scan.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public sealed class IssueBlackBox : IssueBase
    {
        public override IssueType IssueType => IssueType.BlackBox;
    }
}
