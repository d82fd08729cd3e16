using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Utilities.Common.Json.Converters
{
    /// <summary>
    /// Reads a <typeparamref name="T"/> by loading its JSON object and letting <see cref="Create"/>
    /// build the concrete object; writing is left to the serializer.
    /// </summary>
    public abstract class CustomJsonConverter<T> : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType) => objectType == typeof(T);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) =>
            reader.TokenType == JsonToken.Null ? null : Create(objectType, JObject.Load(reader));

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
            throw new NotSupportedException();

        protected abstract T Create(Type objectType, JObject jsonObject);
    }
}
