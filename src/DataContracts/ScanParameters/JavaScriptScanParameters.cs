/*
 * JavaScript scan options: CoreParametersBase plus the root folder path of the scripts, written
 * under the MessagePack key ScriptRootFolderPath.
 */
using System.Diagnostics.CodeAnalysis;
using MessagePack;

namespace Messages.DataContracts.ScanParameters
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed.")]
    [MessagePackObject]
    public sealed class JavaScriptScanParameters : CoreParametersBase
    {
        [Key("ScriptRootFolderPath")]
        public string ScriptRootFolderPath { get; set; }
    }
}
