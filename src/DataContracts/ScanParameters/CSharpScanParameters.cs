using System.Diagnostics.CodeAnalysis;
using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts.ScanParameters
{
    /// <summary>
    /// Adds .NET-specific options to the core settings. Its keys live in the same string-keyed map
    /// as the base classes' keys.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed.")]
    [MessagePackObject]
    public sealed class CSharpScanParameters : CoreParametersBase
    {
        [Key("ProjectType")]
        public DotNetProjectType ProjectType { get; set; }

        [Key("SolutionFile")]
        public string SolutionFile { get; set; }

        [Key("WebSiteFolder")]
        public string WebSiteFolder { get; set; }

        [Key("Deepness")]
        public int Deepness { get; set; }

        [Key("DecompileDependencies")]
        public bool DecompileDependencies { get; set; }

        [Key("ThoroughMode")]
        public bool ThoroughMode { get; set; }

        [Key("HeuristicMode")]
        public bool HeuristicMode { get; set; }
    }
}
