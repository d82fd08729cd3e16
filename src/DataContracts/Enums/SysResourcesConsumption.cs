/*
 * Byte-backed two-level setting. Low = 0 is the default and High = 1.
 */
namespace Messages.DataContracts.Enums
{
    public enum SysResourcesConsumption : byte
    {
        Low,
        High
    }
}
