/*
 * Shared options for the scan types deriving from it (C#, Java, JavaScript, PHP, binary,
 * fingerprint, pattern/taint), extending ScanParametersBase. They cover analysis type, dependency
 * and package handling, resource use, checks, site address and root URL, OS type, environment
 * variables, root folder and custom rules file.
 */
using System.Collections.Generic;
using MessagePack;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Utilities.Common.Json;

namespace Messages.DataContracts.ScanParameters
{
    [MessagePackObject]
    public abstract class CoreParametersBase : ScanParametersBase
    {
        /// <summary>
        /// The JsonConverter attributes affect only Json.NET output; MessagePack ignores them and
        /// writes under the Key string.
        /// </summary>
        [JsonConverter(typeof(StringBoolArrayFlagsEnumConverter))]
        [Key("AnalysisType")]
        public AnalysisType AnalysisType { get; set; }

        [Key("DownloadDependencies")]
        public bool DownloadDependencies { get; set; }

        [Key("UnpackUserPackages")]
        public bool UnpackUserPackages { get; set; }

        /// <summary>
        /// StringEnumConverter makes JSON carry the enum member name instead of its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [Key("SysResourcesConsumption")]
        public SysResourcesConsumption SysResourcesConsumption { get; set; }

        [Key("ChecksToPerform")]
        public IEnumerable<string> ChecksToPerform { get; set; }

        [Key("SiteAddress")]
        public string SiteAddress { get; set; }

        [Key("SiteRootUrl")]
        public string SiteRootUrl { get; set; }

        [Key("OSType")]
        public string OSType { get; set; }

        [Key("UseConfiguration")]
        public bool UseConfiguration { get; set; }

        /// <summary>
        /// This is a jagged array, so each inner array can have its own length.
        /// </summary>
        [Key("EnvironmentVariables")]
        public string[][] EnvironmentVariables { get; set; }

        [Key("RootScanFolder")]
        public string RootScanFolder { get; set; }

        [Key("VulnerabilityScheme")]
        public bool VulnerabilityScheme { get; set; }

        [Key("CustomRulesFile")]
        public string CustomRulesFile { get; set; }
    }
}
