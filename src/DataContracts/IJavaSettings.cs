/*
 * Java settings. JavaParameters and JavaVersion are regular members; the two normalize-version
 * members are Obsolete and JsonIgnore, so Newtonsoft skips them. Union tag 0 maps this interface
 * to ScanSettings.
 */
using MessagePack;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using System;

namespace Messages.DataContracts
{
    [Union(0, typeof(ScanSettings))]
    public interface IJavaSettings : ISourceScanSettings, ICommonSettings
    {
        string JavaParameters { get; set; }

        JavaVersions JavaVersion { get; set; }

        [Obsolete("not currently used"), JsonIgnore]
        string JavaNormalizeVersionPattern { get; set; }

        [Obsolete("not currently used"), JsonIgnore]
        bool UseJavaNormalizeVersionPattern { get; set; }
    }

}
