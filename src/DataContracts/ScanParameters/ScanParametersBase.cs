/*
 * Base of all the scan option classes: scan type, log and temp directories, a VariableParameters
 * string, skip lists for file formats, files and folders, and types, and a preprocessing timeout.
 * Its key strings share one MessagePack map with every subclass's keys, so a subclass must not
 * reuse them.
 */
using System.Collections.Generic;
using MessagePack;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts.ScanParameters
{
    [MessagePackObject]
    public abstract class ScanParametersBase
    {
        [JsonConverter(typeof(StringEnumConverter))]
        [Key("ScanType")]
        public ScanType ScanType { get; set; }

        [Key("LogsDirectory")]
        public string LogsDirectory { get; set; }

        [Key("TempDirectory")]
        public string TempDirectory { get; set; }

        [Key("VariableParameters")]
        public string VariableParameters { get; set; }

        [Key("SkipFileFormats")]
        public IEnumerable<string> SkipFileFormats { get; set; }

        [Key("SkipFilesFolders")]
        public IEnumerable<string> SkipFilesFolders { get; set; }

        [Key("SkipTypes")]
        public IEnumerable<string> SkipTypes { get; set; }

        [Key("PreprocessingTimeout")]
        public int PreprocessingTimeout { get; set; }
    }
}
