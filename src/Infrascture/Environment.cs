/*
 * Describes the application's directories, name and installed component versions as a MessagePack
 * map keyed by property names. Every property stays null until it is set.
 */
using System;
using MessagePack;
using Messages.DataContracts;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class Environment
    {
        /// <summary>
        /// Inside this namespace the name Environment resolves to this class before
        /// System.Environment.
        /// </summary>
        [Key("BaseDirectory")]
        public string BaseDirectory { get; set; }

        [Key("ApplicationDataDirectory")]
        public string ApplicationDataDirectory { get; set; }

        [Key("LogDirectory")]
        public string LogDirectory { get; set; }

        [Key("TempDirectory")]
        public string TempDirectory { get; set; }

        [Key("ApplicationName")]
        public string ApplicationName { get; set; }

        [Key("InstalatorVersion")]
        public ComponentVersion InstalatorVersion { get; set; }

        [Key("ClientVersion")]
        public ComponentVersion ClientVersion { get; set; }

        [Key("SubFolderName")]
        public string SubFolderName { get; set; }
    }
}
