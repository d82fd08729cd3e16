/*
 * Immutable message with a level, an integer code and text content. Json.NET writes Level as its
 * enum name rather than its number, and MessagePack stores the three values at keys 0 to 2.
 */
using MessagePack;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public sealed class Info
    {
        [SerializationConstructor]
        public Info(InfoLevel level, int code, string content)
        {
            this.Level = level;
            this.Code = code;
            this.Content = content;
        }

        [Key(0)]
        [JsonConverter(typeof(StringEnumConverter))]
        public InfoLevel Level { get; }

        [Key(1)]
        public int Code { get; }

        [Key(2)]
        public string Content { get; }
    }
}
