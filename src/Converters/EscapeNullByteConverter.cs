namespace Messages.Converters
{
    using System;
    using System.Text.RegularExpressions;

    using Newtonsoft.Json;

    /// <summary>
    /// Convert JSON Type for escape null byte.
    /// </summary>
    public sealed class EscapeNullByteConverter : JsonConverter
    {
        /// <summary>
        /// A NUL character is swapped for ReplaceByte on write and restored on read, so strings
        /// round-trip through JSON without a raw NUL.
        /// </summary>
        private const string NullByte = "\0";
        private const string ReplaceByte = "\uE567";

        /// <summary>
        /// Determines whether this instance can convert the specified object type.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <returns>
        ///   <c>true</c> if this instance can convert the specified object type; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanConvert(Type objectType)
        {
            // This claims every type; the actual mapping applies only to string values.
            return true;
        }

        /// <summary>
        /// Reads the JSON representation of the object.
        /// </summary>
        /// <param name="reader">The <see cref="JsonReader" /> to read from.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="existingValue">The existing value of object being read.</param>
        /// <param name="serializer">The calling serializer.</param>
        /// <returns>The object value.</returns>
        public override object? ReadJson(JsonReader reader, Type objectType, object? existingValue, JsonSerializer serializer)
        {
            // A JSON null passes through as null, with no replacement.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            if (reader.Value is string stringValue)
            {
                // Any ReplaceByte already present in the source text also turns into NUL here, so
                // such text does not round-trip unchanged.
                return Regex.Replace(stringValue, ReplaceByte, NullByte, RegexOptions.Compiled);
            }

            return reader.Value;
        }

        /// <summary>
        /// Writes the JSON representation of the object.
        /// </summary>
        /// <param name="writer">The <see cref="JsonWriter" /> to write to.</param>
        /// <param name="value">The value.</param>
        /// <param name="serializer">The calling serializer.</param>
        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            if (value is string valueString)
            {
                // Each NUL becomes ReplaceByte. For example, "a\0b" is written as "a", then
                // ReplaceByte, then "b".
                writer.WriteValue(Regex.Replace(valueString, NullByte, ReplaceByte, RegexOptions.Compiled));
            }
            else
            {
                writer.WriteValue(value);
            }
        }
    }
}
