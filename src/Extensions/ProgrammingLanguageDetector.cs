/*
 * Guesses the main programming language of a file or folder by scoring each language by how many
 * file extensions match a fixed table. A single file scores only its own extension. A folder is
 * first walked down to a depth limit until a match cap is reached. If fewer than a fifth of the
 * cap matched, the folder is walked again at depth -1 with scores reset. The winner must strictly
 * beat every other score. Otherwise the result is None, or, on request, the first language in
 * comparer order. The score table is rented from a shared pool and returned when the call ends.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Utilities.Common.CodeAnalysis;
using Utilities.Common.Extensions;
using Utilities.Common.FileSystemHelpers;

using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Messages.Extensions.Messages.ProgrammingLanguageDetector.Extensions;

namespace Messages.Extensions
{
    public static class ProgrammingLanguageDetector
    {
        /// <summary>
        /// Extensions are stored lowercase to match the lowercased input. ".sln" is listed for both
        /// CSharp and VB, so a solution file adds a point to each.
        /// </summary>
        private static readonly Dictionary<ProgrammingLanguage, HashSet<string>> KnownFileExtensionsSet =
            new Dictionary<ProgrammingLanguage, HashSet<string>>().AddRaitingConfig(
                ProgrammingLanguage.Java,
                ".java", ".class", ".jsp", ".ear", ".war", ".apk", ".jar")
                                                                  .AddRaitingConfig(
                                                                      ProgrammingLanguage.CSharp,
                                                                      ".sln", ".csproj", ".cs", ".cshtml", ".aspx")
                                                                  .AddRaitingConfig(
                                                                      ProgrammingLanguage.VB, ".sln", ".vb", ".vbs",
                                                                      ".vbproj")
                                                                  .AddRaitingConfig(
                                                                      ProgrammingLanguage.Php, ".php")
                                                                  .AddRaitingConfig(
                                                                      ProgrammingLanguage.JavaScript, ".js")
                                                                  .AddRaitingConfig(
                                                                      ProgrammingLanguage.Python, ".py")
                                                                  .AddRaitingConfig(
                                                                      ProgrammingLanguage.Go, ".go")
                                                                  .AddRaitingConfig(
                                                                      ProgrammingLanguage.Kotlin, ".kt")
                                                                  .AddRaitingConfig(
                                                                      ProgrammingLanguage.CPlusPlus, ".cpp", ".c")
                                                                  .AddRaitingConfig(
                                                                      ProgrammingLanguage.ObjectiveC, ".h")
                                                                  .AddRaitingConfig(
                                                                      ProgrammingLanguage.Swift, ".swift");

        /// <summary>
        /// depthLimit applies only to the first walk. count caps the total matches, and
        /// languagePriorityComparer sets the order used when no language wins outright.
        /// </summary>
        public static ProgrammingLanguage DetectLanguageByEntryFolder(
            string path, int depthLimit = 2, int count = 1000, IComparer<ProgrammingLanguage> languagePriorityComparer = null,
            bool useDefaultLanguage = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            var inputPath = path.AsPath();
            // An invalid or missing path returns None even when useDefaultLanguage is set.
            if (!inputPath.IsValid() || !inputPath.Exists(out bool isDirectory))
            {
                return ProgrammingLanguage.None;
            }

            var dictPool = SharedPools.Default<Dictionary<ProgrammingLanguage, int>>();
            // AllocateAndClear hands out an empty dictionary, and the finally block gives it back
            // even when an exception escapes.
            var dict = dictPool.AllocateAndClear();

            try
            {
                // Every language gets an entry, so the winner check always has other scores to
                // compare against and the fallback can return any language.
                foreach (var raitingConfig in KnownFileExtensionsSet)
                {
                    dict[raitingConfig.Key] = 0;
                }

                if (!isDirectory)
                {
                    // For example, "Main.CS" becomes ".cs" and gives CSharp 1, so CSharp wins. A
                    // ".sln" file gives CSharp 1 and VB 1, which is a tie, so the result is None.
                    var targetExtension = inputPath.GetExtension().ToLower();

                    foreach (var raitingConfig in KnownFileExtensionsSet)
                    {
                        if (raitingConfig.Value.Contains(targetExtension))
                        {
                            dict[raitingConfig.Key]++;
                        }
                    }
                }
                else
                {
                    // First phase is quick search by analysing the extensions of the files in the specified folder down to the depth limit
                    int matchedCount = 0;

                    // Entries ending in a slash are folders and are dropped. Each remaining file
                    // contributes its lowercased extension.
                    using (var fileExtensions = FileSystemWalker
                        .EnumerateEntries((string)inputPath, depthLimit: depthLimit, cancellationToken: cancellationToken)
                        .Select(x => x.AsPath()).Where(x => !x.EndsWithTrailingSlash()).Select(x => x.GetExtension().ToLower())
                        .GetEnumerator())
                    {
                        // The cap is checked only before the next file, and one file can match
                        // several languages. So with count 1000, a ".sln" found at 999 matches
                        // leaves the total at 1001.
                        while (matchedCount < count && fileExtensions.MoveNext())
                        {
                            foreach (var raitingConfig in KnownFileExtensionsSet)
                            {
                                if (raitingConfig.Value.Contains(fileExtensions.Current))
                                {
                                    // The count is per language match, not per file, so a ".sln"
                                    // file counts twice.
                                    matchedCount++;
                                    dict[raitingConfig.Key]++;
                                }
                            }
                        }
                    }

                    // Second phase is deep search by analysing the extensions of all the files in the specified folder
                    // But only if the first phase has found too few known files
                    if (matchedCount < count * 0.2f)
                    {
                        // The deep walk gets the full cap again, counted from zero.
                        matchedCount = 0;
                        // The deep search walks the first phase's files again, so the scores start over.
                        foreach (var raitingConfig in KnownFileExtensionsSet)
                        {
                            dict[raitingConfig.Key] = 0;
                        }

                        using (var fileExtensions = FileSystemWalker
                            .EnumerateEntries((string)inputPath, depthLimit: -1, cancellationToken: cancellationToken)
                            .Select(x => x.AsPath()).Where(x => !x.EndsWithTrailingSlash())
                            .Select(x => x.GetExtension().ToLower())
                            .GetEnumerator())
                        {
                            while (matchedCount < count && fileExtensions.MoveNext())
                            {
                                foreach (var raitingConfig in KnownFileExtensionsSet)
                                {
                                    if (raitingConfig.Value.Contains(fileExtensions.Current))
                                    {
                                        matchedCount++;
                                        dict[raitingConfig.Key]++;
                                    }
                                }
                            }
                        }
                    }
                }

                // Both the sequence and the optional ordering are lazy and re-run on each query
                // below. OrderBy is stable, so languages the comparer ranks equal keep their
                // dictionary order.
                var languages = dict.Select(x => (x.Key, x.Value));
                if (languagePriorityComparer != null)
                {
                    languages = languages.OrderBy(x => x.Key, languagePriorityComparer);
                }

                var language = ProgrammingLanguage.None;

                // With every score at zero, the Max comparison below would pick nothing anyway, so
                // the winner search is skipped.
                if (languages.Any(x => x.Value > 0))
                {
                    // A language wins only if its score exceeds the highest score among all the
                    // others, so at most one can qualify. For example, Java 6 and Kotlin 5 gives
                    // Java, while Java 5 and Kotlin 5 gives None.
                    language = languages.Where(x => x.Value > languages.Where(y => y.Key != x.Key).Max(y => y.Value))
                                        .Select(x => x.Key).DefaultIfEmpty(ProgrammingLanguage.None).First();
                }

                // The fallback also covers folders with no known files. It takes the first
                // language in comparer order, or in the dictionary's own order when no comparer is
                // given.
                if (useDefaultLanguage && language == ProgrammingLanguage.None)
                {
                    language = languages.First().Key;
                }

                return language;
            }
            finally
            {
                // Clears the dictionary and returns it to the pool, so no scores carry over to the
                // next caller.
                dictPool.ClearAndFree(dict);
            }
        }
    }
}
