using System;
using System.Security.Cryptography;
using System.Text;

namespace Utilities.Common
{
    /// <summary>
    /// Feeds values into a hash algorithm to compute a content hash that is the same in every
    /// process: strings as UTF-8 with their length, numbers at fixed width.
    /// </summary>
    public class HashCodeComputer : IDisposable
    {
        private readonly HashAlgorithm algorithm;

        public HashCodeComputer(HashAlgorithm algorithm)
        {
            this.algorithm = algorithm;
        }

        public HashCodeComputer Add(string value) => Add(value == null ? null : Encoding.UTF8.GetBytes(value));

        /// <summary>
        /// With <paramref name="allowCaseDifferences"/> the value is case folded first, so values
        /// that differ only in case give the same hash.
        /// </summary>
        public HashCodeComputer Add(string value, bool allowCaseDifferences) => Add(allowCaseDifferences ? value?.ToUpperInvariant() : value);

        public HashCodeComputer Add(int value) => Write(BitConverter.GetBytes(value));

        public HashCodeComputer Add(short value) => Write(BitConverter.GetBytes(value));

        public HashCodeComputer Add(bool value) => Write(new[] { value ? (byte)1 : (byte)0 });

        /// <summary>
        /// Adds the bytes after a mark that tells null from empty and their length.
        /// </summary>
        public HashCodeComputer Add(byte[] value)
        {
            Add(value != null);
            if (value == null)
            {
                return this;
            }

            Add(value.Length);
            return Write(value);
        }

        public byte[] GetHash()
        {
            algorithm.TransformFinalBlock(Array.Empty<byte>(), 0, 0);
            return algorithm.Hash;
        }

        public void Dispose() => algorithm.Dispose();

        private HashCodeComputer Write(byte[] bytes)
        {
            algorithm.TransformBlock(bytes, 0, bytes.Length, null, 0);
            return this;
        }
    }
}
