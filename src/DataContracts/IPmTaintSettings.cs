/*
 * Settings with enabled and disabled pattern lists, a nullable UsePmAnalysis switch and a
 * UseTaintAnalysis switch. Union tag 0 maps this interface to ScanSettings.
 */
using MessagePack;
using System.Collections.Generic;

namespace Messages.DataContracts
{
    [Union(0, typeof(ScanSettings))]
    public interface IPmTaintSettings : ISourceScanSettings, ICommonSettings
    { 
        IList<string> DisabledPatterns { get; set; }

        IList<string> EnabledPatterns { get; set; }

        bool? UsePmAnalysis { get; set; }

        bool UseTaintAnalysis { get; set; }
    }

}
