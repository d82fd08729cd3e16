/*
 * Pattern and taint scan options: the patterns to apply, target languages written as enum names in
 * JSON, and two flags choosing the cores.
 */
using System.Collections.Generic;
using MessagePack;
using Messages.AI2;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts.ScanParameters
{
    [MessagePackObject]
    public sealed class PmTaintScanParameters : CoreParametersBase
    {
        [Key("Patterns")]
        public IEnumerable<PmPatternInfo> Patterns { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        [Key("Languages")]
        public ProgrammingLanguages Languages { get; set; }

        /// <summary>
        /// A newly constructed object has UsePMCore set to true and UseTaintCore set to false.
        /// </summary>
        [Key("UsePMCore")] 
        public bool UsePMCore { get; set; } = true;

        [Key("UseTaintCore")]
        public bool UseTaintCore { get; set; }
    }
}
