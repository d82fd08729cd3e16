/*
 * Java scan options on CoreParametersBase: JVM launch parameters, application directories, a
 * switch to disable JSP handling, a user-specified class path and the Java version.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts.ScanParameters
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Reviewed.")]
    [MessagePackObject]
    public sealed class JavaScanParameters : CoreParametersBase
    {
        [Key("JVMLaunchParameters")]
        public string JVMLaunchParameters { get; set; }

        /// <summary>
        /// Any IEnumerable is accepted, and a lazily evaluated sequence runs again each time it is
        /// enumerated.
        /// </summary>
        [Key("AppDirectories")]
        public IEnumerable<string> AppDirectories { get; set; }

        [Key("DisableJsp")]
        public bool DisableJsp { get; set; }

        [Key("UserSpecifiedClassPath")]
        public string UserSpecifiedClassPath { get; set; }

        [Key("JavaVersion")]
        public JavaVersions JavaVersion { get; set; }
    }
}
