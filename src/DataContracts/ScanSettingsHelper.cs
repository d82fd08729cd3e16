using System;
using System.Collections.Generic;
using System.Linq;

using Utilities.Common.Extensions;

namespace Messages.DataContracts
{
    public static class ScanSettingsHelper
    {
        /// <summary>
        /// Returns distinct paths without trailing slashes, dropping any path that lies under
        /// another kept path. Empty entries are left out; null input gives an empty result.
        /// </summary>
        public static IReadOnlyCollection<string> OptimizeSkipFilesFolders(IEnumerable<string> skipFilesFolders)
        {
            // Ascending order places a prefix like "a" before the longer paths like "a/b" that
            // extend it, so the paths under a kept path follow it.
            var divided = skipFilesFolders
                .OrEmpty()
                .Select(x => (string)x.AsPath().CutFirstTrailingSlash())
                // An empty entry would be a prefix of every path, so it is left out.
                .Where(x => x.Length != 0)
                .Distinct()
                .OrderBy(x => x, StringComparer.OrdinalIgnoreCase)
                .ToList();

            // Clear 'hierarchy' duplicates.
            for (var i = 0; i < divided.Count; i++)
            {
                var current = divided[i];
                var nextIndex = i + 1;
                // The entries that start with the current one follow it in this order. Of those,
                // only the same path and the paths under it, after a slash, are removed, so "a"
                // removes "a/b" but keeps "ab".
                while (nextIndex < divided.Count &&
                       divided[nextIndex].OrdinalIgnoreCaseStartsWith(current))
                {
                    var next = divided[nextIndex];
                    if (next.Length == current.Length || next[current.Length] == '/' || next[current.Length] == '\\')
                    {
                        divided.RemoveAt(nextIndex);
                    }
                    else
                    {
                        nextIndex++;
                    }
                }
            }

            return divided;
        }
    }
}
