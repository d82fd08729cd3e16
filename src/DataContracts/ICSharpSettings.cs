/*
 * C# scan settings: a DotNetProjectType, a solution file and a web-site folder. MessagePack Union
 * tag 0 serializes this interface as ScanSettings.
 */
using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts
{
    [Union(0, typeof(ScanSettings))]
    public interface ICSharpSettings : ISourceScanSettings, ICommonSettings
    {
        DotNetProjectType ProjectType { get; set; }

        string SolutionFile { get; set; }

        string WebSiteFolder { get; set; }
    }

}
