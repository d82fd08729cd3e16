using System.Collections.Generic;
using System.Linq;

namespace Utilities.Common.Extensions
{
    /// <summary>
    /// Extension methods on sequences and read-only dictionaries.
    /// </summary>
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> OrEmpty<T>(this IEnumerable<T> source) => source ?? Enumerable.Empty<T>();

        public static bool IsNullOrEmpty<TKey, TValue>(this IReadOnlyDictionary<TKey, TValue> dictionary) =>
            dictionary == null || dictionary.Count == 0;

        /// <summary>
        /// Returns the source itself when it is already a read-only collection, else a list of its items.
        /// </summary>
        public static IReadOnlyCollection<T> ToReadOnlyCollection<T>(this IEnumerable<T> source) =>
            source as IReadOnlyCollection<T> ?? source.ToList();
    }
}
