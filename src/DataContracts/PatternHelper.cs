using Utilities.Common;

namespace Messages.DataContracts
{
    /// <summary>
    /// Language matching for pattern sets.
    /// </summary>
    public class PatternHelper
    {
        /// <summary>
        /// Checks whether the pattern set is applicable for the given language
        /// </summary>        
        public static bool CheckPatternForLanguage(ProgrammingLanguages patternLanguages, ProgrammingLanguage selectedLanguage)
        {
            // Uses the widened set, so a JavaScript, Html or SQL pattern matches any non-SQL
            // selection.
            var selectedLanguages = LanguageExtensions.GetAvailableLanguages(selectedLanguage);
            // The pattern applies when it shares at least one flag with the selection. A pattern
            // with no flags never applies.
            return (patternLanguages & selectedLanguages) != 0;
        }
    }
}
