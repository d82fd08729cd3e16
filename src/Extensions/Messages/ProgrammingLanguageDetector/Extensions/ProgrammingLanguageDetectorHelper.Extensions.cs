/*
 * A fluent helper that fills a language-to-extensions table one language per call, so the table
 * can be built in a single chained expression.
 */
using System;
using System.Collections.Generic;

using Messages.DataContracts;

namespace Messages.Extensions.Messages.ProgrammingLanguageDetector.Extensions
{
    static class ProgrammingLanguageDetectorExtensions
    {
        public static Dictionary<ProgrammingLanguage, HashSet<string>> AddRaitingConfig(this Dictionary<ProgrammingLanguage, HashSet<string>> dict,
                                                                                        ProgrammingLanguage language, params string[] extensions)
        {
            // The set compares ordinally, so it is case-sensitive, and callers must lowercase
            // extensions before lookup. Dictionary.Add throws if the language is already present.
            dict.Add(language, new HashSet<string>(extensions, StringComparer.Ordinal));

            return dict;
        }
    }
}
