using System.Collections.Generic;
using System.Linq;

using Utilities.Common.Extensions;

namespace Messages.DataContracts
{
    public static class ScanSettingsHelper
    {
        /// <summary>
        /// Returns distinct paths without trailing slashes, dropping any path that lies under
        /// another kept path. Null input gives an empty result.
        /// </summary>
        public static IReadOnlyCollection<string> OptimizeSkipFilesFolders(IEnumerable<string> skipFilesFolders)
        {
            // Descending order places a longer path like "a/b" before its prefix "a", so a prefix
            // is always found after the paths that extend it.
            var divided = skipFilesFolders
                .OrEmpty()
                .Select(x => (string)x.AsPath().CutFirstTrailingSlash())
                .Distinct()
                .OrderByDescending(x => x)
                .ToList();

            // Clear 'hierarchy' duplicates.
            for (var i = 0; i < divided.Count; i++)
            {
                var current = divided[i];
                var nextIndex = i + 1;
                // The check is a plain case-insensitive prefix test, so "ab" also removes "a"
                // while "ab" is kept. It only compares adjacent entries in sorted order.
                while (nextIndex < divided.Count &&
                       current.OrdinalIgnoreCaseStartsWith(divided[nextIndex]))
                {
                    divided.RemoveAt(nextIndex);
                }
            }

            return divided;
        }
    }
}
