/*
 * Bit flags over a ushort, one bit per scan kind, so kinds can be combined. For example, Java |
 * PHP = 0b0010_1000 = 40. The ten flags use bits 0 to 9.
 */
using MessagePack;
using System;

namespace Messages.DataContracts.Enums
{
    [Flags]
    public enum ScanAppType : ushort
    {
        None = 0b0000,
        Binary = 0b0001,
        Configuration = 0b0010,
        Fingerprint = 0b0100,
        Java = 0b1000,
        CSharp = 0b0001_0000,
        PHP = 0b0010_0000,
        PmTaint = 0b0100_0000,
        BlackBox = 0b1000_0000,
        JavaScript = 0b0001_0000_0000,
        DependencyCheck = 0b0010_0000_0000,
    }
}
