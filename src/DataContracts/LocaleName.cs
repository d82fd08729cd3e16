/*
 * Byte-backed locale codes in order: En = 0 (the default), Ru = 1, Co = 2.
 */
using MessagePack;

namespace Messages.DataContracts
{
    public enum LocaleName : byte
    {
        En,
        Ru,
        Co
    }
}
