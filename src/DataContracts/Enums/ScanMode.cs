/*
 * FromEntryPoint = 0, FromPublicProtected = 1 and Taint = 2 form a sequence. Unknown sits apart at
 * 999.
 */
namespace Messages.DataContracts.Enums
{
    public enum ScanMode
    {
        FromEntryPoint,
        FromPublicProtected,
        Taint = 0x2,

        Unknown = 999
    }
}
