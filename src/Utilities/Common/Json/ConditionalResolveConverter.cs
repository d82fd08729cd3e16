/*
 * Lets a subclass pick the concrete object for each JSON token. A JSON array becomes a list with
 * one GetConcreateItem result per element, null becomes null, and any other token is passed whole
 * to GetConcreateItem. CanWrite is false, so the serializer writes these values itself and does
 * not call WriteJson.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Utilities.Common.Json
{
    /// <summary>
    /// Reads a <typeparamref name="T"/>, or a sequence of them item by item, through
    /// <see cref="GetConcreateItem"/>; writing is left to the serializer.
    /// </summary>
    public abstract class ConditionalResolveConverter<T> : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType) =>
            typeof(T).IsAssignableFrom(objectType) || typeof(IEnumerable<T>).IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The whole token is loaded first so that its type can be checked before choosing
            // between the single-item and list paths.
            var token = JToken.Load(reader);
            switch (token.Type)
            {
                case JTokenType.Null:
                    return null;
                case JTokenType.Array:
                    return token.Select(GetConcreateItem).ToList();
                default:
                    return GetConcreateItem(token);
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
            throw new NotSupportedException();

        public abstract T GetConcreateItem(JToken itemToken);
    }
}
