/*
 * Abstract root for issue metadata carrying a key, an issue type and a level. Json.NET and
 * MessagePack are both routed through the custom converter and formatter types named on the class,
 * rather than their attribute-driven defaults.
 */
using Messages.DataContracts.Enums;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Immutable;
using System.Diagnostics;
using Messages.JsonConverters;
using Messages.Formatters;

namespace Messages.DataContracts
{
    [DebuggerDisplay("Key = {Key}")]
    [Newtonsoft.Json.JsonConverter(typeof(IssueMetadataConverter))]
    [MessagePack.MessagePackFormatter(typeof(IssueMetadataFormatter))]
    [MessagePackObject]
    public abstract class IssueBaseMetadata
    {
        [SerializationConstructor]
        public IssueBaseMetadata(string key, IssueType issueType, IssueLevel level)
        {
            this.Key = key;
            this.IssueType = issueType;
            this.Level = level;
        }

        /// <summary>
        /// Sets only the type, leaving Key null and Level at its default value.
        /// </summary>
        protected IssueBaseMetadata(IssueType issueType)
        {
            this.IssueType = issueType;
        }

        [Key(0)]
        public string Key { get; }

        [Key(1)]
        public IssueType IssueType { get; }

        [Key(2)]
        public IssueLevel Level { get; }
    }
}
