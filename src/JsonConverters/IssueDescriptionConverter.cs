/*
 * Newtonsoft converter for values declared as an abstract IssueDescriptionBase type. It reads
 * IssueType and hands the work to a nested JsonConvert call for one of two concrete classes:
 * IssueDescription for five issue types and IssueFingerprintDescription for Fingerprint. The
 * nested calls use a resolver that reports no converter for non-abstract subclasses, so the
 * concrete class is handled by default serialization instead of re-entering this converter. Both
 * directions throw on an IssueType outside the listed cases.
 */
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;

namespace Messages.JsonConverters
{
    public class IssueDescriptionConverter : JsonConverter
    {
        /// <summary>
        /// Settings shared by every nested JsonConvert call in both directions; the resolver clears
        /// contract converters for concrete IssueDescriptionBase subclasses.
        /// </summary>
        private static JsonSerializerSettings SpecifiedSubclassConversion = new JsonSerializerSettings()
        {
            ContractResolver = new BaseSpecifiedConcreteClassConverter<IssueDescriptionBase>()
        };

        public override bool CanConvert(Type objectType)
        {
            // Concrete subclasses fail this check, so a serializer that lists this converter does
            // not pick it for the concrete classes it produces.
            return objectType.IsAbstract &&
                typeof(IssueDescriptionBase).IsAssignableFrom(objectType);
        }

        public override bool CanWrite => true;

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

            // The object is turned back into text with ToString, so the nested deserializer and
            // its settings build the result instead of the outer serializer.
            var jObject = JObject.Load(reader);
            var issueType = jObject["IssueType"].ToObject<IssueType>();
            switch (issueType)
            {
                case IssueType.Vulnerability:
                case IssueType.Weakness:
                case IssueType.Configuration:
                case IssueType.BlackBox:
                case IssueType.YaraMatch:
                    return JsonConvert.DeserializeObject<IssueDescription>(jObject.ToString(), SpecifiedSubclassConversion);
                case IssueType.Fingerprint:
                    return JsonConvert.DeserializeObject<IssueFingerprintDescription>(jObject.ToString(), SpecifiedSubclassConversion);
                default:
                    throw new Exception($"Can't find converter for \"{issueType}\" description.");
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            // Any non-null value must be an IssueDescriptionBase, or this cast throws
            // InvalidCastException.
            var description = (IssueDescriptionBase)value;
            
            switch (description.IssueType)
            {
                case IssueType.Vulnerability:
                case IssueType.Weakness:
                case IssueType.Configuration:
                case IssueType.BlackBox:
                case IssueType.YaraMatch:
                    // The value is serialized against the concrete type, and WriteRawValue inserts
                    // that JSON text unchanged into the outer output.
                    writer.WriteRawValue(
                        JsonConvert.SerializeObject(
                            value,
                            typeof(IssueDescription),
                            SpecifiedSubclassConversion));
                    break;
                case IssueType.Fingerprint:
                    writer.WriteRawValue(
                        JsonConvert.SerializeObject(
                            value,
                            typeof(IssueFingerprintDescription),
                            SpecifiedSubclassConversion));
                    break;
                default:
                    throw new Exception($"Can't find converter for \"{description.IssueType}\" description.");
            }
        }
    }
}
