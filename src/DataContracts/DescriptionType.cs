/*
 * Byte-backed description kinds. None is 0, so it is the default value.
 */
using MessagePack;

namespace Messages.DataContracts
{
    public enum DescriptionType : byte
    {
        None = 0,
        Core = 1,
        PatternMatching = 2,
        Configuration = 3,
        Fingerprint = 4
    }
}
