/*
 * Declares the shared input settings as plain mutable auto-properties with no defaults or
 * validation. CoreParametersBase extends it, and ProjectVFS is typed only as object.
 */
namespace Messages.AI2
{    /// <summary>
    /// Base class for cs/yara/preprocessing plugin parameters
    /// </summary>
    public abstract class ParametersBase
    {
        public string Encoding { get; set; }

        public string TempDirectory { get; set; }

        public string VariableParameters { get; set; }

        public object ProjectVFS { get; set; }

        public string ScanType { get; set; }

        public string[] SkipFileFormats { get; set; }

        public string[] SkipFilesFolders { get; set; }
    }
}
