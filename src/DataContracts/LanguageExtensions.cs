/*
 * Classifies programming languages for scanning. Flag sets group languages into C-family,
 * general-purpose and SQL sets, and predicates test a single ProgrammingLanguage. Converters turn
 * a language or a language group into ScanAppType flags that mark either a main analyzer (PHP,
 * Java, CSharp, JavaScript) or PmTaint, with VB and DotNet sent to CSharp. GetAvailableLanguages
 * builds the flag set that PatternHelper.CheckPatternForLanguage intersects with a pattern's
 * languages. HasNonTaintMainLanguage reads the main-versus-PmTaint split back from a combined
 * value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MessagePack;
using Messages.AI2;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Utilities.Common;
using Utilities.Common.Extensions;


namespace Messages.DataContracts
{
    public static class LanguageExtensions
    {
        /// <summary>
        /// Static initializers run in declaration order, so CLangs must stay above GplLanguages,
        /// and GplLanguages and SqlLanguages must stay above AllLanguages; a field read before its
        /// initializer runs is still zero and would silently drop out of the union.
        /// </summary>
        public static ProgrammingLanguages CLangs = ProgrammingLanguages.C
                                          | ProgrammingLanguages.CPlusPlus
                                          | ProgrammingLanguages.ObjectiveC
                                          | ProgrammingLanguages.Swift;

        /// <summary>
        /// Includes CLangs, so C, CPlusPlus, ObjectiveC and Swift count as general-purpose too;
        /// Python and Kotlin appear in none of these flag sets.
        /// </summary>
        public static ProgrammingLanguages GplLanguages = ProgrammingLanguages.VB
                                            | ProgrammingLanguages.DotNet
                                            | ProgrammingLanguages.CSharp
                                            | ProgrammingLanguages.Php
                                            | ProgrammingLanguages.Java
                                            | ProgrammingLanguages.JavaScript
                                            | CLangs
                                            | ProgrammingLanguages.Go;

        public static ProgrammingLanguages SqlLanguages = ProgrammingLanguages.PlSql
                                               | ProgrammingLanguages.TSql
                                               | ProgrammingLanguages.MySql;

        public static ProgrammingLanguages AllLanguages = GplLanguages | SqlLanguages;

        /// <summary>
        /// Holds, as single ProgrammingLanguage values, the same three dialects that SqlLanguages
        /// holds as flags and IsSqlLanguage tests; keep the three in step.
        /// </summary>
        public static ProgrammingLanguage[] SqlLanguagesCollection = {
                    ProgrammingLanguage.PlSql,
                    ProgrammingLanguage.TSql,
                    ProgrammingLanguage.MySql
                };

        /// <summary>
        /// Maps each group to its member languages; the Sql group lists all three dialects and
        /// every other group lists exactly one.
        /// </summary>
        private static readonly Dictionary<ProgrammingLanguageGroup, ProgrammingLanguage[]> LangGroupToLangMapping =
            new Dictionary<ProgrammingLanguageGroup, ProgrammingLanguage[]>
            {
                {ProgrammingLanguageGroup.None, new[] {ProgrammingLanguage.None}},
                {ProgrammingLanguageGroup.Java, new[] {ProgrammingLanguage.Java}},
                {ProgrammingLanguageGroup.CSharp, new[] {ProgrammingLanguage.CSharp /*is .net too*/}},
                {ProgrammingLanguageGroup.VB, new[] {ProgrammingLanguage.VB}},
                {ProgrammingLanguageGroup.Php, new[] {ProgrammingLanguage.Php}},
                {ProgrammingLanguageGroup.JavaScript, new[] {ProgrammingLanguage.JavaScript}},
                {ProgrammingLanguageGroup.Python, new[] {ProgrammingLanguage.Python}},
                {ProgrammingLanguageGroup.ObjectiveC, new[] {ProgrammingLanguage.ObjectiveC}},
                {ProgrammingLanguageGroup.Swift, new[] {ProgrammingLanguage.Swift}},
                {ProgrammingLanguageGroup.CAndCPlusPlus, new[] {ProgrammingLanguage.CPlusPlus}},
                {ProgrammingLanguageGroup.Sql, new[] {ProgrammingLanguage.PlSql, ProgrammingLanguage.MySql, ProgrammingLanguage.TSql}},
                {ProgrammingLanguageGroup.Go, new []{ProgrammingLanguage.Go}},
                {ProgrammingLanguageGroup.Kotlin, new []{ProgrammingLanguage.Kotlin}},
            };

        /// <summary>
        /// Maps each language back to its group; several languages share a group, for example
        /// DotNet and CSharp both give CSharp, and C and CPlusPlus both give CAndCPlusPlus, so this
        /// map is not simply the inverse of the one above.
        /// </summary>
        private static readonly Dictionary<ProgrammingLanguage, ProgrammingLanguageGroup> LangToLangGroupMapping =
            new Dictionary<ProgrammingLanguage, ProgrammingLanguageGroup>()
            {
                {ProgrammingLanguage.None, ProgrammingLanguageGroup.None},
                {ProgrammingLanguage.Java, ProgrammingLanguageGroup.Java},
                {ProgrammingLanguage.DotNet, ProgrammingLanguageGroup.CSharp},
                {ProgrammingLanguage.CSharp, ProgrammingLanguageGroup.CSharp},
                {ProgrammingLanguage.VB, ProgrammingLanguageGroup.VB},
                {ProgrammingLanguage.Php, ProgrammingLanguageGroup.Php},
                {ProgrammingLanguage.JavaScript, ProgrammingLanguageGroup.JavaScript},
                {ProgrammingLanguage.Python, ProgrammingLanguageGroup.Python},
                {ProgrammingLanguage.ObjectiveC, ProgrammingLanguageGroup.ObjectiveC},
                {ProgrammingLanguage.Swift, ProgrammingLanguageGroup.Swift},
                {ProgrammingLanguage.C, ProgrammingLanguageGroup.CAndCPlusPlus},
                {ProgrammingLanguage.CPlusPlus, ProgrammingLanguageGroup.CAndCPlusPlus},
                {ProgrammingLanguage.MySql, ProgrammingLanguageGroup.Sql},
                {ProgrammingLanguage.TSql, ProgrammingLanguageGroup.Sql},
                {ProgrammingLanguage.PlSql, ProgrammingLanguageGroup.Sql},
                {ProgrammingLanguage.Go, ProgrammingLanguageGroup.Go},
                {ProgrammingLanguage.Kotlin, ProgrammingLanguageGroup.Kotlin},
            };

        /// <summary>
        /// Returns the language flags a pattern must overlap for the given language. A non-SQL
        /// language's own flag is 1 shifted by its enum value, so each ProgrammingLanguage value
        /// must equal the bit index of the same-named ProgrammingLanguages flag. SQL, Html and
        /// JavaScript are then always added. Example: CPlusPlus gives its own bit plus C, the three
        /// SQL flags, Html and JavaScript.
        /// </summary>
        public static ProgrammingLanguages GetAvailableLanguages(ProgrammingLanguage language)
        {
            // Checked first, so an SQL dialect gets only the SQL flags and never gains Html or
            // JavaScript.
            if (language.IsSqlLanguage())
                return SqlLanguages;
            var languages = (ProgrammingLanguages)(1 << (int)language);
            // ObjectiveC and CPlusPlus also match patterns written for plain C.
            if (language.IsCLanguage())
            {
                languages |= ProgrammingLanguages.C;
            }

            return languages | SqlLanguages | ProgrammingLanguages.Html | ProgrammingLanguages.JavaScript;
        }

        public static bool IsSqlLanguage(this ProgrammingLanguage language)
        {
            return language == ProgrammingLanguage.PlSql ||
                   language == ProgrammingLanguage.TSql ||
                   language == ProgrammingLanguage.MySql;
        }

        /// <summary>
        /// ToScanAppType and SetMainLanguage map all three of these to ScanAppType.CSharp.
        /// </summary>
        public static bool IsDotNetLanguage(this ProgrammingLanguage language)
        {
            return language == ProgrammingLanguage.CSharp ||
                   language == ProgrammingLanguage.DotNet ||
                   language == ProgrammingLanguage.VB;
        }

        /// <summary>
        /// True only for ObjectiveC and CPlusPlus; GetAvailableLanguages uses it to add the C flag.
        /// </summary>
        public static bool IsCLanguage(this ProgrammingLanguage language)
        {
            return language == ProgrammingLanguage.ObjectiveC ||
                   language == ProgrammingLanguage.CPlusPlus;
        }

        /// <summary>
        /// True for exactly the languages that ToScanAppType maps to a main flag rather than to
        /// PmTaint: the three .NET languages, Java, Php and JavaScript.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsUsedMainNonTaintLanguage(this ProgrammingLanguage language)
        {
            return language.IsDotNetLanguage() ||
                   language == ProgrammingLanguage.Java ||
                   language == ProgrammingLanguage.Php ||
                   language == ProgrammingLanguage.JavaScript;
        }

        /// <summary>
        /// Group counterpart of the overload above; DotNet has no group of its own, so CSharp and
        /// VB cover the .NET languages.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsUsedMainNonTaintLanguage(this ProgrammingLanguageGroup language)
        {
            return language == ProgrammingLanguageGroup.CSharp ||
                   language == ProgrammingLanguageGroup.VB ||
                   language == ProgrammingLanguageGroup.Java ||
                   language == ProgrammingLanguageGroup.Php ||
                   language == ProgrammingLanguageGroup.JavaScript;
        }

        /// <summary>
        /// The branches are exclusive, so the result is one flag for a listed language and None
        /// otherwise, for example for ProgrammingLanguage.None. Example: TSql or Kotlin collapse to
        /// PmTaint, and VB gives CSharp.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ScanAppType ToScanAppType(this ProgrammingLanguage language)
        {
            var type = ScanAppType.None;
            if (language == ProgrammingLanguage.Php)
            {
                type |= ScanAppType.PHP;
            }
            else if (language == ProgrammingLanguage.Java)
            {
                type |= ScanAppType.Java;
            }
            else if (language.IsDotNetLanguage())
            {
                type |= ScanAppType.CSharp;
            }
            else if (language == ProgrammingLanguage.JavaScript)
            {
                type |= ScanAppType.JavaScript;
            }
            else if (language == ProgrammingLanguage.Python
                     || language == ProgrammingLanguage.Swift
                     || language == ProgrammingLanguage.ObjectiveC
                     || language == ProgrammingLanguage.C
                     || language == ProgrammingLanguage.CPlusPlus
                     || language.IsSqlLanguage()
                     || language == ProgrammingLanguage.Go
                     || language == ProgrammingLanguage.Kotlin)
            {
                type |= ScanAppType.PmTaint;
            }

            return type;
        }

        /// <summary>
        /// True only when every bit of type is also set in target, not merely one of them; passing
        /// ScanAppType.None always returns true because target &amp; 0 is 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool Contains(this ScanAppType target, ScanAppType type)
        {
            return (target & type) == type;
        }

        /// <summary>
        /// Replaces the main-language part of an existing value. It clears a fixed set of bits and
        /// sets at most one main flag. It then adds PmTaint if either analysis was used or the
        /// language has no main flag. Example: Java with usedTaintAnalysis true gives Java |
        /// PmTaint; Python with both switches false still gives PmTaint.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ScanAppType SetMainLanguage(this ScanAppType type, ProgrammingLanguage language, bool usedPmAnalysis, bool usedTaintAnalysis)
        {
            // ANDs with the complement of the 376 bits inside the low 16 bits, so those bits and
            // everything above bit 15 are cleared. A language that matches no branch below leaves
            // them cleared.
            type &= (ScanAppType)(ushort.MaxValue ^ 376);
            if (language == ProgrammingLanguage.Php)
            {
                type |= ScanAppType.PHP;
            }
            else if (language == ProgrammingLanguage.Java)
            {
                type |= ScanAppType.Java;
            }
            else if (language.IsDotNetLanguage())
            {
                type |= ScanAppType.CSharp;
            }
            else if (language == ProgrammingLanguage.JavaScript)
            {
                type |= ScanAppType.JavaScript;
            }

            // Unlike ToScanAppType, PmTaint can sit beside a main flag here, because either
            // analysis switch adds it for any language.
            if ((usedTaintAnalysis || usedPmAnalysis) || language == ProgrammingLanguage.Python
                                                      || language == ProgrammingLanguage.Swift
                                                      || language == ProgrammingLanguage.ObjectiveC
                                                      || language == ProgrammingLanguage.C
                                                      || language == ProgrammingLanguage.CPlusPlus
                                                      || language.IsSqlLanguage()
                                                      || language == ProgrammingLanguage.Go
                                                      || language == ProgrammingLanguage.Kotlin)
            {
                type |= ScanAppType.PmTaint;
            }

            return type;
        }

        /// <summary>
        /// Invokes only the one factory chosen by group, so the other delegates never run. The
        /// seven groups without a main analyzer share pmtaint, and None or any unlisted group falls
        /// through to def. Example: Kotlin returns pmtaint() and VB returns vb().
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static T GetObjectOfLanguageGroup<T>(ProgrammingLanguageGroup languageGroup, Func<T> java, Func<T> csharp, Func<T> vb, Func<T> php, Func<T> js, Func<T> pmtaint, Func<T> def)
        {
            switch (languageGroup)
            {
                case ProgrammingLanguageGroup.Java:
                    return java();
                case ProgrammingLanguageGroup.CSharp:
                    return csharp();
                case ProgrammingLanguageGroup.VB:
                    return vb();
                case ProgrammingLanguageGroup.Php:
                    return php();
                case ProgrammingLanguageGroup.JavaScript:
                    return js();
                case ProgrammingLanguageGroup.Python:
                case ProgrammingLanguageGroup.ObjectiveC:
                case ProgrammingLanguageGroup.Swift:
                case ProgrammingLanguageGroup.CAndCPlusPlus:
                case ProgrammingLanguageGroup.Go:
                case ProgrammingLanguageGroup.Kotlin:
                case ProgrammingLanguageGroup.Sql:
                    return pmtaint();
                default:
                    return def();
            }
        }
        
        /// <summary>
        /// Group form of ToScanAppType with the same exclusive branches: CSharp and VB give CSharp,
        /// the seven groups without a main analyzer give PmTaint, and None gives None.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static ScanAppType ToScanAppType(this ProgrammingLanguageGroup languageGroup)
        {
            var type = ScanAppType.None;
            if (languageGroup == ProgrammingLanguageGroup.Php)
            {
                type |= ScanAppType.PHP;
            }
            else if (languageGroup == ProgrammingLanguageGroup.Java)
            {
                type |= ScanAppType.Java;
            }
            else if (languageGroup == ProgrammingLanguageGroup.CSharp || languageGroup == ProgrammingLanguageGroup.VB)
            {
                type |= ScanAppType.CSharp;
            }
            else if (languageGroup == ProgrammingLanguageGroup.JavaScript)
            {
                type |= ScanAppType.JavaScript;
            }
            else if (languageGroup == ProgrammingLanguageGroup.Python
                     || languageGroup == ProgrammingLanguageGroup.Swift
                     || languageGroup == ProgrammingLanguageGroup.ObjectiveC
                     || languageGroup == ProgrammingLanguageGroup.CAndCPlusPlus
                     || languageGroup == ProgrammingLanguageGroup.Sql
                     || languageGroup == ProgrammingLanguageGroup.Go
                     || languageGroup == ProgrammingLanguageGroup.Kotlin)
            {
                type |= ScanAppType.PmTaint;
            }

            return type;
        }

        /// <summary>
        /// True when no flag is set at all or when any of the four main flags is fully present; a
        /// value holding only PmTaint returns false, while Java | PmTaint returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool HasNonTaintMainLanguage(this ScanAppType type)
        {
            return unchecked(type == 0
                             || (type & ScanAppType.Java) == ScanAppType.Java
                             || (type & ScanAppType.CSharp) == ScanAppType.CSharp
                             || (type & ScanAppType.PHP) == ScanAppType.PHP
                             || (type & ScanAppType.JavaScript) == ScanAppType.JavaScript);
        }
    }
}
