namespace Messages.DataContracts
{
    /// <summary>
    /// An issue found in the source code.
    /// </summary>
    public abstract class IssueStaticBase : IssueBase
    {
        public TextSegment VulnerableExpression { get; set; }

        public string PrimaryFile { get; set; }
    }
}
