/*
 * Writes a flags enum as a JSON array of booleans, one position for each distinct non-zero enum
 * value in ascending order, and reads such an array back by OR-ing the values whose position is
 * true.
 */
using System;
using System.Linq;
using Newtonsoft.Json;

namespace Utilities.Common.Json
{
    /// <summary>
    /// Writes a flags enum as an array of booleans, one for each defined non-zero flag in value
    /// order, and reads such an array back.
    /// </summary>
    public class StringBoolArrayFlagsEnumConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => (Nullable.GetUnderlyingType(objectType) ?? objectType).IsEnum;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var flags = Convert.ToUInt64(value);
            serializer.Serialize(writer, GetFlags(value.GetType()).Select(flag => (flags & flag) == flag).ToArray());
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var enumType = Nullable.GetUnderlyingType(objectType) ?? objectType;
            var values = serializer.Deserialize<bool[]>(reader);
            // Positions past the array's end count as false, and extra array entries are ignored;
            // for values A=1, B=2, AB=3, reading [true,false] gives 1.
            var flags = GetFlags(enumType).Where((flag, index) => index < values.Length && values[index]).Aggregate(0UL, (all, flag) => all | flag);
            return Enum.ToObject(enumType, flags);
        }

        /// <summary>
        /// Combined values keep positions of their own, so AB=3 is written as true only when both
        /// of its bits are set; Distinct drops aliases that share one number.
        /// </summary>
        private static ulong[] GetFlags(Type enumType) =>
            Enum.GetValues(enumType).Cast<object>().Select(Convert.ToUInt64).Where(flag => flag != 0).Distinct().OrderBy(flag => flag).ToArray();
    }
}
