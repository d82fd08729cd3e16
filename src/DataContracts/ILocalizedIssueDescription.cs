/*
 * Read-only indexer that returns a DescriptionBaseValue for an integer lcid key.
 */
namespace Messages.DataContracts
{
    public interface ILocalizedIssueDescription
    {
        DescriptionBaseValue this[int lcid] { get; }
    }
}
