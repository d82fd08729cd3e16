/*
 * An abstract credentials base that carries the auth type. Its JSON converter reads that type and
 * dispatches to the matching concrete subclass, while MessagePack uses the formatter named on the
 * class.
 */
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using Messages.JsonConverters;

namespace Messages.TrackerContracts
{
    [JsonObject(MemberSerialization.OptOut)]
    [MessagePackObject(false)]
    [JsonConverter(typeof(CredentialsConverter))]
    [MessagePackFormatter(typeof(CredentialsFormatter))]
    public abstract class Credentials
    {
        [JsonConstructor]
        [SerializationConstructor]
        public Credentials(AuthType type)
        {
            Type = type;
        }

        /// <summary>
        /// The JSON name is "authType" but the MessagePack key is "type". The JSON converter looks
        /// up "authType".
        /// </summary>
        [JsonProperty("authType")]
        [Key("type")]
        [JsonConverter(typeof(StringEnumConverter))]
        public AuthType Type { get; }
    }

    public sealed class CredentialsConverter : JsonConverter
    {
        /// <summary>
        /// The nested per-subclass calls use these settings, not the outer serializer's, so options
        /// set on the outer serializer do not reach the subclass fields.
        /// </summary>
        private static JsonSerializerSettings SpecifiedSubclassConversion = new JsonSerializerSettings
        {
            ContractResolver = new BaseSpecifiedConcreteClassConverter<Credentials>()
        };

        public override bool CanConvert(Type objectType)
        {
            // Only the abstract type claims this converter, so values declared as a concrete
            // subclass do not go through it.
            return objectType.IsAbstract && typeof(Credentials).IsAssignableFrom(objectType);
        }

        public override bool CanWrite => true;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            
            // The whole object is loaded first, so "authType" can be read wherever it appears. The
            // object's text is then parsed again as the concrete type.
            JObject jsonObject = JObject.Load(reader);
            
            // If "authType" is missing, the indexer yields null and this call throws. Both enum
            // names and numbers are accepted.
            var type = jsonObject["authType"].ToObject<AuthType>();
            switch (type)
            {
                case AuthType.Basic:
                    return JsonConvert.DeserializeObject<BasicCredentials>(jsonObject.ToString(),
                        SpecifiedSubclassConversion);
                case AuthType.OAuth1A:
                    return JsonConvert.DeserializeObject<OAuth1ACredentials>(jsonObject.ToString(),
                        SpecifiedSubclassConversion);
                default:
                    // Auth types other than Basic and OAuth1A cannot be read.
                    throw new Exception($"Can't find converter for \"{type}\" credentials.");
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }
            
            var credentials = (Credentials)value;
            
            // Each subclass is serialized as its own type, and WriteRawValue inserts the resulting
            // JSON text unchanged.
            switch (credentials.Type)
            {
                case AuthType.Basic:
                    writer.WriteRawValue(JsonConvert.SerializeObject(value, typeof(BasicCredentials),
                        SpecifiedSubclassConversion));
                    break;
                case AuthType.OAuth1A:
                    writer.WriteRawValue(JsonConvert.SerializeObject(value, typeof(OAuth1ACredentials),
                        SpecifiedSubclassConversion));
                    break;
                default:
                    // Auth types other than Basic and OAuth1A cannot be written, so any new
                    // subclass needs a case here and in ReadJson.
                    throw new Exception($"Can't find converter for \"{credentials.Type}\" credentials.");
            }
        }
    }
}
