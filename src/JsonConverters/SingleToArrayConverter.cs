/*
 * Lets a JSON value given either as a single item or as an array be read as a T array. Writing
 * hands the value to the serializer unchanged.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Messages.JsonConverters
{
    public class SingleToArrayConverter<T> : JsonConverter
    {
        public override bool CanConvert(Type objectType) => true;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);

            if (token.Type == JTokenType.Null)
            {
                return null;
            }
            else if (token.Type == JTokenType.Array)
            {
                return token.ToObject<T[]>();
            }
            else
            {
                // A lone item becomes a one-element array; for example, 5 with T as int reads as
                // [5].
                return new[] { token.ToObject<T>() };
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Values are written as they are, so an array read back from a single item is written
            // out as an array.
            serializer.Serialize(writer, value);
        }
    }
}
