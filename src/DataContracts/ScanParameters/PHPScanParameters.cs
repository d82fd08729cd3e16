/*
 * PHP scan options: CoreParametersBase plus a three-level jagged string array named SuperGlobals.
 */
using MessagePack;

namespace Messages.DataContracts.ScanParameters
{
    [MessagePackObject]
    public sealed class PHPScanParameters : CoreParametersBase
    {
        [Key("SuperGlobals")]
        public string[][][] SuperGlobals { get; set; }
    }
}
