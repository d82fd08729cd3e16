/*
 * Byte-backed repository kinds numbered 0 to 2 in order. None = 0 is the default.
 */
namespace Messages.DataContracts.Enums
{
    public enum RepositoryType : byte
    {
        None,
        Git,
        TFS
    }
}
