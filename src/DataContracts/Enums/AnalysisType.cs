/*
 * Bit flags for analysis start points that can be combined, for example StartFromInputPoints |
 * StartFromVulnerableFunctions = 5.
 */
using System;

namespace Messages.DataContracts.Enums
{
    [Flags]
    public enum AnalysisType : byte
    {
        None = 0,
        StartFromInputPoints = 1 << 0,
        StartFromPubProtectMethods = 1 << 1,
        StartFromVulnerableFunctions = 1 << 2,
    }
}
