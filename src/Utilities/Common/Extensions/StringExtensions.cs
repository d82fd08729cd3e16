using System;

namespace Utilities.Common.Extensions
{
    /// <summary>
    /// Null-safe ordinal string comparisons; null equals null.
    /// </summary>
    public static class StringExtensions
    {
        public static bool OrdinalEquals(this string a, string b, bool caseSensitive = true) =>
            string.Equals(a, b, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);

        public static bool OrdinalIgnoreCaseEquals(this string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        public static bool OrdinalIgnoreCaseStartsWith(this string a, string b) =>
            a != null && b != null && a.StartsWith(b, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Wraps the string in a path value.
        /// </summary>
        public static PathValue AsPath(this string path) => new PathValue(path);
    }
}
