using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts
{
    /// <summary>
    /// A weakness found in the source.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public sealed class IssueWeakness : IssueBase
    {
        public override IssueType IssueType => IssueType.Weakness;
    }
}
