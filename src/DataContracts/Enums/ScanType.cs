/*
 * Byte-backed scan kinds. Full = 0 is the default and Incremental = 1.
 */
namespace Messages.DataContracts.Enums
{
    public enum ScanType : byte
    {
        Full,
        Incremental
    }
}
