/*
 * Byte-backed tracker kinds with explicit values 0 to 3. Unknown = 0 is the default.
 */
namespace Messages.DataContracts
{
    public enum TrackerType : byte
    {
        Unknown = 0,
        Jira = 1,
        Tfs = 2,
        Youtrack = 3
    }
}
