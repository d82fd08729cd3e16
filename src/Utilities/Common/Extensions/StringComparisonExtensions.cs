/*
 * Maps each StringComparison value to the StringComparer that compares the same way, so code that
 * holds a comparison setting can build comparer-based collections or hashes that use the same
 * rules.
 */
using System;

namespace Utilities.Common.Extensions
{
    /// <summary>
    /// Extension methods on StringComparison.
    /// </summary>
    public static class StringComparisonExtensions
    {
        /// <summary>
        /// Gives the string comparer that compares as <paramref name="comparison"/> does.
        /// </summary>
        public static StringComparer GetComparer(this StringComparison comparison)
        {
            switch (comparison)
            {
                case StringComparison.CurrentCulture:
                    return StringComparer.CurrentCulture;
                case StringComparison.CurrentCultureIgnoreCase:
                    return StringComparer.CurrentCultureIgnoreCase;
                case StringComparison.InvariantCulture:
                    return StringComparer.InvariantCulture;
                case StringComparison.InvariantCultureIgnoreCase:
                    return StringComparer.InvariantCultureIgnoreCase;
                case StringComparison.OrdinalIgnoreCase:
                    return StringComparer.OrdinalIgnoreCase;
                // Ordinal and any value outside the named cases land here, so an undefined enum
                // number gives the ordinal comparer instead of throwing.
                default:
                    return StringComparer.Ordinal;
            }
        }
    }
}
