/*
 * Builds an int hash by folding values into a running value with a multiply-and-add step, so the
 * order of Add calls changes the result. Strings are hashed over their characters, case folded for
 * the three ignore-case comparers. Sequences fold their items and then their count, while
 * dictionary entries are summed so their order has no effect. Each Add changes the struct in place
 * and returns a copy, and the implicit int conversion reads the final value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Utilities.Common
{
    /// <summary>
    /// Order-sensitive hash combiner for GetHashCode implementations. Strings are hashed from
    /// their characters, so a value is the same in every process.
    /// </summary>
    public struct HashCode
    {
        private const int Prime = -1521134295;

        private int value;

        public HashCode(int seed)
        {
            value = seed;
        }

        public HashCode(string value, StringComparer comparer)
        {
            this.value = HashString(value, comparer);
        }

        public static implicit operator int(HashCode hashCode) => hashCode.value;

        public HashCode Add(int hash)
        {
            value = unchecked(value * Prime + hash);
            return this;
        }

        public HashCode Add<T>(T value) => Add(HashValue(value));

        public HashCode Add<T>(T? value) where T : struct => Add(value.HasValue ? HashValue(value.Value) : 0);

        public HashCode Add(string value, StringComparer comparer) => Add(HashString(value, comparer));

        /// <summary>
        /// Adds the strings in order; a null sequence is added as an empty one.
        /// </summary>
        public HashCode AddEnumerable(IEnumerable<string> values, StringComparer comparer)
        {
            var count = 0;
            foreach (var item in values ?? Array.Empty<string>())
            {
                Add(item, comparer);
                count++;
            }

            return Add(count);
        }

        /// <summary>
        /// Adds the items in order; a null sequence is added as an empty one.
        /// </summary>
        public HashCode AddEnumerable<T>(IEnumerable<T> values) => Add(HashSequence(values));

        public HashCode AddArray<T>(T[] values) => Add(HashSequence(values));

        /// <summary>
        /// Adds the entries regardless of their order, as dictionary equality compares them.
        /// </summary>
        public HashCode AddDictionary<TKey, TValue>(IDictionary<TKey, TValue> values)
        {
            var sum = 0;
            foreach (var pair in values ?? new Dictionary<TKey, TValue>())
            {
                // Each pair is hashed on its own, with the key hash as seed and the value added,
                // and the pairs are summed. Addition is commutative, so any enumeration order
                // gives the same sum, while swapping a key with its value still changes that
                // pair's hash.
                sum = unchecked(sum + new HashCode(HashValue(pair.Key)).Add(pair.Value));
            }

            return Add(sum);
        }

        public override int GetHashCode() => value;

        private static int HashValue(object value)
        {
            switch (value)
            {
                case null:
                    return 0;
                // Strings are matched before the IEnumerable case because a string is also a
                // sequence of chars; this ordering keeps them on the character hash.
                case string text:
                    return HashString(text, StringComparer.Ordinal);
                case IEnumerable sequence:
                    return HashSequence(sequence);
                default:
                    return value.GetHashCode();
            }
        }

        private static int HashSequence(IEnumerable values)
        {
            var hash = new HashCode(0);
            var count = 0;
            if (values != null)
            {
                foreach (var item in values)
                {
                    hash.Add(HashValue(item));
                    count++;
                }
            }

            // Adding the count keeps sequences apart whose items alone would fold alike: an empty
            // sequence adds only 0, while a single null item adds 0 and then 1.
            return hash.Add(count);
        }

        private static int HashString(string value, StringComparer comparer)
        {
            if (value == null)
            {
                return 0;
            }

            // Only these three comparers fold case; with OrdinalIgnoreCase, "a" and "A" both hash
            // as 'A' and so agree. Any other comparer, culture-sensitive ones included, hashes the
            // raw characters.
            var ignoreCase = comparer == StringComparer.OrdinalIgnoreCase
                || comparer == StringComparer.InvariantCultureIgnoreCase
                || comparer == StringComparer.CurrentCultureIgnoreCase;
            var hash = unchecked((int)2166136261);
            foreach (var c in value)
            {
                hash = unchecked((hash ^ (ignoreCase ? char.ToUpperInvariant(c) : c)) * 16777619);
            }

            return hash;
        }
    }
}
