/*
 * Compares byte arrays by content through UnsafeEquals, which routes to SafeSequenceEqual, so two
 * nulls are equal; hashes go through HashCode seeded with 0 and AddArray.
 */
using System.Collections.Generic;
using Utilities.Common.Extensions;

namespace Utilities.Common
{
    /// <summary>
    /// Compares byte arrays by content.
    /// </summary>
    public sealed class BinaryEqualityComparer : IEqualityComparer<byte[]>
    {
        public static BinaryEqualityComparer Instance { get; } = new BinaryEqualityComparer();

        public bool Equals(byte[] x, byte[] y) => x.UnsafeEquals(y);

        public int GetHashCode(byte[] obj) => new HashCode(0).AddArray(obj);
    }
}
