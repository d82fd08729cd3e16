/*
 * Byte-backed application kinds numbered 0 to 4 in declaration order. PHP = 0 is the default.
 */
namespace Messages.DataContracts.Enums
{
    public enum AppType : byte
    {
        PHP,
        Java,
        NET,
        ERP,
        Binary
    }
}
