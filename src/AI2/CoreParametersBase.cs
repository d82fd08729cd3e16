/*
 * Adds core analysis options to the shared ParametersBase settings: dependency download, package
 * unpacking, timeout, run mode, site address and root URL, OS type, checks to run and environment
 * variables. All are plain mutable auto-properties with no serialization attributes, defaults or
 * validation.
 */
using Messages.DataContracts;

namespace Messages.AI2
{
    public abstract class CoreParametersBase : ParametersBase
    {
        public bool DownloadDependencies { get; set; }

        public bool UnpackUserPackages { get; set; }

        public int Timeout { get; set; }

        public string RunMode { get; set; }

        public string SysResourcesConsumption { get; set; }

        public string[] ChecksToPerform { get; set; }

        public string SiteAddress { get; set; }

        public string SiteRootUrl { get; set; }

        public string OSType { get; set; }
        
        /// <summary>
        /// Determines whether configuration specified separately in configuration section
        /// or extracted from regex within source code
        /// </summary>
        public bool UseConfiguration { get; set; }

        public bool[] AnalysisType { get; set; }

        public string[][] EnvironmentVariables { get; set; }

        public string RootScanFolder { get; set; }
    }
}
