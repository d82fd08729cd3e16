/*
 * Newtonsoft converter for values declared as an abstract IssueBaseMetadata type. It picks the
 * concrete class from the IssueType property: IssueMetadata for five issue types and
 * IssueFingerprintMetadata for Fingerprint. Reading and writing both go through a nested
 * JsonConvert call whose resolver drops converters for concrete subclasses, which stops the nested
 * call from recursing back into this converter. An unlisted IssueType throws in both directions.
 */
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;

namespace Messages.JsonConverters
{
    public class IssueMetadataConverter : JsonConverter
    {
        /// <summary>
        /// Settings reused by every nested call; they hold a resolver that reports no converter for
        /// non-abstract IssueBaseMetadata subclasses.
        /// </summary>
        private static JsonSerializerSettings SpecifiedSubclassConversion = new JsonSerializerSettings()
        {
            ContractResolver = new BaseSpecifiedConcreteClassConverter<IssueBaseMetadata>()
        };

        public override bool CanConvert(Type objectType)
        {
            // Only abstract types pass this check, so a serializer that lists this converter
            // leaves the concrete metadata classes to default handling.
            return objectType.IsAbstract &&
                typeof(IssueBaseMetadata).IsAssignableFrom(objectType);
        }

        public override object ReadJson(
            JsonReader reader,
            Type objectType,
            object existingValue,
            JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // The loaded object is serialized to text again so the nested deserializer builds the
            // concrete instance under its own settings.
            var jObject = JObject.Load(reader);
            var issueType = jObject["IssueType"].ToObject<IssueType>();
            switch (issueType)
            {
                case IssueType.Vulnerability:
                case IssueType.Weakness:
                case IssueType.Configuration:
                case IssueType.BlackBox:
                case IssueType.YaraMatch:
                    return JsonConvert.DeserializeObject<IssueMetadata>(jObject.ToString(), SpecifiedSubclassConversion);
                case IssueType.Fingerprint:
                    return JsonConvert.DeserializeObject<IssueFingerprintMetadata>(jObject.ToString(), SpecifiedSubclassConversion);
                default:
                    throw new Exception($"Can't find converter for \"{issueType}\" metadata.");
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            // Any non-null value must be an IssueBaseMetadata, or this cast throws
            // InvalidCastException.
            var metadata = (IssueBaseMetadata)value;

            switch (metadata.IssueType)
            {
                case IssueType.Vulnerability:
                case IssueType.Weakness:
                case IssueType.Configuration:
                case IssueType.BlackBox:
                case IssueType.YaraMatch:
                    // The nested JSON for the concrete type is written raw, so it appears
                    // unchanged in the outer document.
                    writer.WriteRawValue(
                        JsonConvert.SerializeObject(
                            value,
                            typeof(IssueMetadata),
                            SpecifiedSubclassConversion));
                    break;
                case IssueType.Fingerprint:
                    writer.WriteRawValue(
                        JsonConvert.SerializeObject(
                            value,
                            typeof(IssueFingerprintMetadata),
                            SpecifiedSubclassConversion));
                    break;
                default:
                    throw new Exception($"Can't find converter for \"{metadata.IssueType}\" metadata.");
            }
        }
    }
}
