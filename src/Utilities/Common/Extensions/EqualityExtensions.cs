using System;
using System.Collections.Generic;
using System.Linq;

namespace Utilities.Common.Extensions
{
    /// <summary>
    /// Null-safe equality helpers for Equals implementations: two nulls are equal, one null is not.
    /// </summary>
    public static class EqualityExtensions
    {
        public static bool SafeEquals<T>(this T a, T b) where T : class, IEquatable<T> =>
            a == null ? b == null : b != null && a.Equals(b);

        public static bool SafeSequenceEqual<T>(this IEnumerable<T> a, IEnumerable<T> b) =>
            a.SafeSequenceEqual(b, EqualityComparer<T>.Default);

        public static bool SafeSequenceEqual<T>(this IEnumerable<T> a, IEnumerable<T> b, IEqualityComparer<T> comparer) =>
            a == null ? b == null : b != null && a.SequenceEqual(b, comparer);

        /// <summary>
        /// Compares in order; with <paramref name="nullEqualsEmpty"/> a null sequence equals an empty one.
        /// </summary>
        public static bool SafeSequenceEqual<T>(this IEnumerable<T> a, IEnumerable<T> b, IEqualityComparer<T> comparer, bool nullEqualsEmpty) =>
            nullEqualsEmpty
                ? a.OrEmpty().SequenceEqual(b.OrEmpty(), comparer)
                : a.SafeSequenceEqual(b, comparer);

        /// <summary>
        /// Compares the entries regardless of their order.
        /// </summary>
        public static bool SafeDictionaryEqual<TKey, TValue>(this IDictionary<TKey, TValue> a, IDictionary<TKey, TValue> b, IEqualityComparer<TValue> valueComparer)
        {
            if (a == null || b == null)
            {
                return a == null && b == null;
            }

            return a.Count == b.Count
                && a.All(pair => b.TryGetValue(pair.Key, out var value) && valueComparer.Equals(pair.Value, value));
        }

        public static bool UnsafeEquals(this byte[] a, byte[] b) => a.SafeSequenceEqual(b);
    }
}
