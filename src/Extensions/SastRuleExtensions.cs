/*
 * Works out which language groups have SAST rules for a given group, and which scan app type runs
 * the SAST rules for it.
 */
using System.Collections.Generic;
using System.Linq;
using Utilities.Common.Extensions;
using Messages.DataContracts;
using Messages.DataContracts.Enums;

namespace Messages.Extensions
{
    public static class SastRuleExtensions
    {
        public static IReadOnlyCollection<ProgrammingLanguageGroup> GetAvailableLanguageGroupsWithSastRules(ProgrammingLanguageGroup languageGroup)
        {
            var availableSastRulesLanguageGroups = PmTaintSastRuleExtensions.GetAvailableLanguageGroupsWithSastRules(languageGroup);

            if (LanguageExtensions.IsUsedMainNonTaintLanguage(languageGroup))
            {
                // Union puts the requested group first and drops a duplicate if the taint lookup
                // already returned it.
                return new[] { languageGroup }.Union(availableSastRulesLanguageGroups).ToArray();
            }

            return availableSastRulesLanguageGroups;
        }

        public static ScanAppType GetScanAppTypeForSastRule(ProgrammingLanguageGroup languageGroup)
        {
            // JavaScript is sent to the PmTaint scan type instead of its usual mapping.
            if (languageGroup == ProgrammingLanguageGroup.JavaScript)
            {
                return ScanAppType.PmTaint;
            }

            return languageGroup.ToScanAppType();
        }
    }
}
