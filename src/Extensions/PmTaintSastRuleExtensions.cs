/*
 * Reads and checks per-language rule text supplied as JSON, a map from ProgrammingLanguageGroup to
 * a rule string. GetRulesByLanguage parses the map and keeps only the groups that
 * GetAvailableLanguageGroupsWithSastRules allows for the requested group. Validate accepts the
 * JSON only if every key passes IsUsedSastRuleTaintLanguage.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;

namespace Messages.Extensions
{
    public static class PmTaintSastRuleExtensions
    {
        public static IReadOnlyDictionary<ProgrammingLanguageGroup, string> GetRulesByLanguage(
            ProgrammingLanguageGroup languageGroup, string allRules, Action<Exception> onErrorAction
        )
        {
            if (!string.IsNullOrWhiteSpace(allRules))
            {
                IDictionary<ProgrammingLanguageGroup, string> rules = ImmutableDictionary<ProgrammingLanguageGroup, string>.Empty;
                try
                {
                    rules = JsonConvert.DeserializeObject<IDictionary<ProgrammingLanguageGroup, string>>(allRules);
                }
                catch (Exception ex)
                {
                    onErrorAction?.Invoke(ex);
                }

                // Returns null for blank input, for JSON that fails to parse (after reporting the
                // exception) and for an empty map; a parse failure leaves the empty starting
                // dictionary in place.
                if (rules?.Any() == true)
                {
                    var languages = GetAvailableLanguageGroupsWithSastRules(languageGroup);
                    return rules
                          .Where(x => languages.Contains(x.Key))
                          .ToDictionary(x => x.Key, x => x.Value);
                }
            }

            return null;
        }

        public static bool Validate(string allRules)
        {
            try
            {
                // JSON "null" deserializes to null, and All then throws ArgumentNullException,
                // which the catch turns into false, just as it does for any parse error.
                return JsonConvert
                       .DeserializeObject<IDictionary<ProgrammingLanguageGroup, string>>(allRules)
                       .All(x => x.Key.IsUsedSastRuleTaintLanguage());
            }
            catch
            {
                return false;
            }
        }

        public static IReadOnlyCollection<ProgrammingLanguageGroup> GetAvailableLanguageGroupsWithSastRules(
            ProgrammingLanguageGroup languageGroup
        )
        {
            // Sql and JavaScript map only to themselves. Other groups for which
            // IsUsedMainNonTaintLanguage holds get only JavaScript, and the rest get their own
            // group plus JavaScript.
            if (languageGroup == ProgrammingLanguageGroup.Sql)
                return new[] {languageGroup};

            if (languageGroup == ProgrammingLanguageGroup.JavaScript)
                return new[] {languageGroup};

            if (languageGroup.IsUsedMainNonTaintLanguage())
                return new[] {ProgrammingLanguageGroup.JavaScript};

            return new[] {languageGroup, ProgrammingLanguageGroup.JavaScript};
        }

        /// <summary>
        /// JavaScript passes regardless of what IsUsedMainNonTaintLanguage returns for it.
        /// </summary>
        public static bool IsUsedSastRuleTaintLanguage(this ProgrammingLanguageGroup languageGroup) =>
            !languageGroup.IsUsedMainNonTaintLanguage() || languageGroup == ProgrammingLanguageGroup.JavaScript;
    }
}
