/*
 * Holds the settings for connecting to a tracker: an id, a host, the tracker type and polymorphic
 * credentials, using the same key names in JSON and MessagePack.
 */
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using Messages.DataContracts;

namespace Messages.TrackerContracts
{
    [JsonObject(MemberSerialization.OptOut)]
    [MessagePackObject(false)]
    public class ConnectionSettings
    {
        /// <summary>
        /// Each new instance gets a fresh id. Id has no setter, so the deserializers rebuild it
        /// through the Guid constructor to keep the stored value.
        /// </summary>
        public ConnectionSettings() : this(Guid.NewGuid())
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public ConnectionSettings(Guid id)
        {
            Id = id;
        }

        [JsonProperty("id")]
        [Key("id")]
        public Guid Id { get; }

        [JsonProperty("host")]
        [Key("host")]
        public string Host { get; set; }

        /// <summary>
        /// In JSON the tracker type is written as the enum name rather than its number.
        /// </summary>
        [JsonProperty("trackerType")]
        [Key("trackerType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public TrackerType TrackerType { get; set; }

        [JsonProperty("credentials")]
        [Key("credentials")]
        public Credentials Credentials { get; set; }
    }
}
