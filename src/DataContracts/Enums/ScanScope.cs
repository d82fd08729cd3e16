/*
 * Byte-backed scan scopes: Folder = 0 (the default), Domain = 1, Path = 2.
 */
namespace Messages.DataContracts.Enums
{
    public enum ScanScope : byte
    {
        Folder,
        Domain,
        Path
    }
}
