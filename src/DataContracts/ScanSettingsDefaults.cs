/*
 * Holds default scan-setting values and extension methods that fill an IScanSettings, set its
 * sorted pattern and type lists, clear options that do not apply to the chosen language, and check
 * the scan target path. Each extension changes the passed settings in place and returns the same
 * object, so calls can be chained. EnabledPatterns is always filtered against the DisabledPatterns
 * present at that moment. SetDisabledPatterns therefore filters the current enabled list again
 * after replacing the disabled list. SetAvailablePatterns relies on the disabled list already
 * being set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Messages.DataContracts.Enums;

using Utilities.Common.Extensions;

namespace Messages.DataContracts
{
    public static class ScanSettingsDefaults
    {
        /// <summary>
        /// Flag combination of three scan kinds; SetDefaults copies it into Common.ScanAppType.
        /// </summary>
        public const ScanAppType ScanAppType = global::Messages.DataContracts.Enums.ScanAppType.Configuration |
                                               global::Messages.DataContracts.Enums.ScanAppType.Fingerprint |
                                               global::Messages.DataContracts.Enums.ScanAppType.PmTaint;

        /// <summary>
        /// 60 * 60 = 3600, written into Source.PreprocessingTimeout by SetDefaults.
        /// </summary>
        public const int PreprocessingTimeout = 60 * 60;

        /// <summary>
        /// SetDefaults writes this version, but SetDefaults also sets the language to None. A later
        /// CleanUpForCurrentProgrammingLanguage call then replaces it with v1_11.
        /// </summary>
        public const global::Messages.DataContracts.Enums.JavaVersions JavaVersion = global::Messages.DataContracts.Enums.JavaVersions.v1_8;

        public const string Site = "http://localhost";

        public const bool IsDownloadDependencies = true;

        public const bool UseDefaultFingerprints = true;

        public const bool UsePmAnalysis = true;

        public const bool ConsiderPreviousScan = true;

        /// <summary>
        /// Sorted once with the default string comparer and stored as an array. SetDefaults copies
        /// it into a new list, so changing a settings object's list does not alter this default.
        /// </summary>
        public static IReadOnlyCollection<string> DisabledPatterns { get; } = new[]
        {
            "Integer Overflow",
            "123",
            "124",
            "125",
            "126",
            "129",
            "130",
            "132",
            "PHP PM Sensitive Cookie in HTTPS Session Without ‘Secure’ Attribute",
            "133",
            "135",
            "138",
            "139",
            "140",
            "141",
            "142",
            "143",
            "145",
            "146",
            "148",
            "149",
            "151",
            "152",
            "153",
            "154",
            "156",
            "159",
            "160",
            "161",
            "163",
            "164"
        }.OrderBy(x => x).ToArray();

        /// <summary>
        /// Overwrites only the fields below and leaves all others, EnabledPatterns included, as
        /// they were.
        /// </summary>
        public static IScanSettings SetDefaults(this IScanSettings settings)
        {
            settings.Common.ProgrammingLanguage = ProgrammingLanguage.None;
            settings.Common.ScanAppType = ScanSettingsDefaults.ScanAppType;
            settings.Common.Site = ScanSettingsDefaults.Site;
            settings.Source.IsDownloadDependencies = ScanSettingsDefaults.IsDownloadDependencies;
            settings.Source.PreprocessingTimeout = ScanSettingsDefaults.PreprocessingTimeout;
            settings.Fingerprint.UseDefaultFingerprints = ScanSettingsDefaults.UseDefaultFingerprints;
            settings.PmTaint.UsePmAnalysis = ScanSettingsDefaults.UsePmAnalysis;
            settings.Java.JavaVersion = ScanSettingsDefaults.JavaVersion;
            settings.Common.ConsiderPreviousScan = ScanSettingsDefaults.ConsiderPreviousScan;
            settings.PmTaint.DisabledPatterns = ScanSettingsDefaults.DisabledPatterns.ToList();
            // Must follow the Common.Site assignment so both sites hold the same default value.
            settings.BlackBox.AutocheckSite = settings.Common.Site;
            settings.BlackBox.Level = BlackBoxScanLevel.Normal;
            return settings;
        }

        /// <summary>
        /// A null argument restores the default list; otherwise the given patterns are stored as a
        /// sorted copy. The current EnabledPatterns is then filtered against the new disabled list,
        /// and a null EnabledPatterns is left null.
        /// </summary>
        public static IScanSettings SetDisabledPatterns(this IScanSettings settings, IEnumerable<string>? disabledPatterns = null)
        {
            settings.PmTaint.DisabledPatterns = (disabledPatterns?.OrderBy(x => x) ?? (IEnumerable<string>)ScanSettingsDefaults.DisabledPatterns).ToList();
            settings.SetAvailablePatterns(settings.PmTaint.EnabledPatterns);
            return settings;
        }

        /// <summary>
        /// A null argument leaves EnabledPatterns unchanged. Otherwise null and empty entries are
        /// dropped, entries found in DisabledPatterns (case-sensitive match) are dropped, and the
        /// rest is sorted; duplicates are kept. Example: ["b", "", "a", "x"] with "x" disabled
        /// gives ["a", "b"].
        /// </summary>
        public static IScanSettings SetAvailablePatterns(this IScanSettings settings,
            IEnumerable<string>? availablePatterns)
        {
            if (availablePatterns is not null)
            {
                // A null disabled list acts as empty, so only blank entries are removed.
                var disabledPatterns = new HashSet<string>(settings.PmTaint.DisabledPatterns ?? Array.Empty<string>());
                settings.PmTaint.EnabledPatterns = availablePatterns
                    .Where(x => !string.IsNullOrEmpty(x))
                    .Where(x => !disabledPatterns.Contains(x))
                    .OrderBy(x => x)
                    .ToList();
            }
            return settings;
        }

        /// <summary>
        /// A null argument keeps the current DisabledTypes; otherwise blank entries are dropped and
        /// the rest is sorted, with duplicates kept.
        /// </summary>
        public static IScanSettings SetDisabledTypes(this IScanSettings settings, IEnumerable<string>? disabledTypes)
        {
            if (disabledTypes is not null)
            {
                settings.Common.DisabledTypes = disabledTypes
                    .Where(x => !string.IsNullOrEmpty(x))
                    .OrderBy(x => x)
                    .ToArray();
            }

            return settings;
        }

        /// <summary>
        /// For a non-.NET language, or ProjectType None, all .NET fields are reset. A Solution
        /// project keeps only SolutionFile, and any other project type keeps only WebSiteFolder.
        /// </summary>
        public static IScanSettings CleanUpForCurrentProgrammingLanguage(this IScanSettings settings)
        {
            if (!settings.Common.ProgrammingLanguage.IsDotNetLanguage() || settings.DotNet.ProjectType == DotNetProjectType.None)
            {
                settings.DotNet.ProjectType = DotNetProjectType.None;
                settings.DotNet.WebSiteFolder = null;
                settings.DotNet.SolutionFile = null;
            }
            else if (settings.DotNet.ProjectType == DotNetProjectType.Solution)
            {
                settings.DotNet.WebSiteFolder = null;
            }
            else
            {
                settings.DotNet.SolutionFile = null;
            }

            // Any language other than Java drops the Java parameters and sets v1_11, not the v1_8
            // default.
            if (settings.Common.ProgrammingLanguage != ProgrammingLanguage.Java)
            {
                settings.Java.JavaParameters = null;
                settings.Java.JavaVersion = JavaVersions.v1_11;
            }

            return settings;
        }

        public static IScanSettings SetScanTargetWithExistsCheck(this IScanSettings settings, string scanTarget)
        {
            settings.Common.SetScanTargetWithExistsCheck(scanTarget);
            return settings;
        }

        /// <summary>
        /// Normalizes the path and checks that it exists. A folder is stored with a trailing slash
        /// and a file as it is. A missing path throws IOException and leaves ScanTarget unchanged.
        /// </summary>
        public static ICommonSettings SetScanTargetWithExistsCheck(this ICommonSettings settings, string scanTarget)
        {
            var path = scanTarget.AsPath().ToStandard();

            if (path.Exists(out var isFolder, false))
            {
                settings.ScanTarget = isFolder
                    ? (string)path.EnsureTrailingSlash()
                    : (string)path;
                return settings;
            }

            throw new IOException(string.Format(
                "can't find scan target by path \"{0}\"",
                path
            ));
        }
    }
}
