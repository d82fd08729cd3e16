/*
 * Extra scan switches serialized under string keys taken from the property names, so renaming a
 * property changes its wire key. Equality and the hash both cover the single flag.
 */
using System;

using MessagePack;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public sealed class ScanExtraOptions : IEquatable<ScanExtraOptions>
    {
        [Key(nameof(FullRescanOnNewFilesAdded))]
        public bool FullRescanOnNewFilesAdded { get; set; }

        public bool Equals(ScanExtraOptions other)
        {
            return other != null
                && FullRescanOnNewFilesAdded == other.FullRescanOnNewFilesAdded;
        }

        public override int GetHashCode()
        {
            return (int)new Utilities.Common.HashCode(743639890)
                  .Add(FullRescanOnNewFilesAdded);
        }
    }
}
