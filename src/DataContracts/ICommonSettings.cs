/*
 * Holds settings common to all scan kinds; every scan-specific settings interface shown here
 * derives from it, and MessagePack Union tag 0 maps each of them to ScanSettings. Newtonsoft
 * attributes shape the JSON: ThreadCount and ScanUnitTimeout are skipped in both directions, and
 * ProgrammingLanguage is filled with its default when the property is absent.
 */
using MessagePack;
using Messages.AI2;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Messages.DataContracts
{
    [Union(0, typeof(ScanSettings))]
    public interface ICommonSettings
    {
        [JsonIgnore]
        int ThreadCount { get; set; }

        string Scope { get; set; }

        /// <summary>
        /// ProgrammingLanguage.None is 200, not 0. Without DefaultValue plus Populate, a missing
        /// JSON property would leave the value at 0, which is DotNet.
        /// </summary>
        [DefaultValue( ProgrammingLanguage.None )]
        [JsonProperty( DefaultValueHandling = DefaultValueHandling.Populate )]
        ProgrammingLanguage ProgrammingLanguage { get; set; }

        ScanAppType ScanAppType { get; set; }

        string RootFolder { get; set; }

        string Site { get; set; }

        string ScanTarget { get; set; }

        string ActualScanTarget { get; set; }

        string CustomParameters { get; set; }

        [Obsolete("not currently used"), JsonIgnore]
        long ScanUnitTimeout { get; set; }

        [Obsolete("not currently used")]
        bool UseIncrementalScan { get; set; }

        [Obsolete("not currently used")]
        bool FullRescanOnNewFilesAdded { get; set; }

        IReadOnlyCollection<string> SkipFileFormats { get; set; }

        IReadOnlyCollection<string> SkipFilesFolders { get; set; }

        IReadOnlyCollection<string> DisabledTypes { get; set; }

        bool HideSuspectedVulnerabilities { get; set; }

        /// <summary>
        /// IsStaticScanEnabled and IsBlackBoxScanEnabled have no setter on the interface, so
        /// callers can only read them.
        /// </summary>
        bool IsStaticScanEnabled { get; }

        bool IsBlackBoxScanEnabled { get; }

        SourceControlSettings SourceControlSettings { get; set; }

        int PreprocessingTimeout { get; set; }

        bool SendEmailWithReportsAfterScan { get; set; }

        bool RunAutocheckAfterScan { get; set; }

        bool CompressReport { get; set; }

        bool? ConsiderPreviousScan { get; set; }

        string TempDir { get; set; }

        bool UseIssueTrackerIntegration { get; set; }
    }
}
