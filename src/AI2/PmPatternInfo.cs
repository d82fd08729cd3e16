/*
 * Describes one pattern entry by key, value and file wildcard. JSON writes its language and
 * data-format enums as names and omits them when they hold default values.
 */
using Messages.DataContracts;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.AI2
{
    [MessagePackObject]
    public sealed class PmPatternInfo
    {
        [Key(0)]
        public string Key { get; set; }

        [Key(1)]
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ProgrammingLanguages Languages { get; set; }

        [Key(2)]
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Ignore)]
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public DataFormat DataFormat { get; set; }

        [Key(3)]
        public string Value { get; set; }

        [Key(4)]
        public string FilenameWildcard { get; set; }

        /// <summary>
        /// Joins Key, Languages, FilenameWildcard and Value with "; " in that order, and leaves out
        /// DataFormat.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}; {1}; {2}; {3}", Key, Languages, FilenameWildcard, Value);
        }
    }
}
