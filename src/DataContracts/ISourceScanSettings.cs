/*
 * Switches inherited by the per-language settings interfaces (unpacking, dependency download,
 * graph, analysis start points, interpret cores). This interface is layered on ICommonSettings,
 * and Union tag 0 maps it to ScanSettings.
 */
using MessagePack;

namespace Messages.DataContracts
{
    [Union(0, typeof(ScanSettings))]
    public interface ISourceScanSettings : ICommonSettings
    {
        bool IsUnpackUserPackages { get; set; }

        bool IsDownloadDependencies { get; set; }

        bool IsGraphEnabled { get; set; }

        bool IsUsePublicAnalysisMethod { get; set; }

        bool IsUseEntryAnalysisPoint { get; set; }

        bool DisableInterpretCores { get; set; }
    }
}
