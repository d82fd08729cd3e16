using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts
{
    /// <summary>
    /// An issue found in a configuration file.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public sealed class IssueConfiguration : IssueStaticBase
    {
        public override IssueType IssueType => IssueType.Configuration;
    }
}
