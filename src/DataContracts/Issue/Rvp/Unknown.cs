/*
 * RVP expression leaf holding raw text and an ExpressionType. Its hash is fixed in the
 * constructor, and Equals compares the text ordinally along with the type. The class-level
 * JsonConverter sends it through RvpExpressionJsonConverter, whose reader rebuilds it from Text
 * and Type.
 */
using System;

using MessagePack;

using Newtonsoft.Json;

using Utilities.Common;

namespace Messages.DataContracts.Issue.Rvp
{
    [Serializable]
    [MessagePackObject]
    [JsonConverter(typeof(RvpExpressionJsonConverter))]
    public class Unknown : RvpExpressionBase
    {
        [SerializationConstructor]
        public Unknown(string text, ExpressionType type)
        {
            Text = text;
            Type = type;

            // Seeded hash of the type's number and the ordinal text hash, cached because both
            // properties are get-only.
            var hash = new HashCode(29027);
            hash = hash.Add((int)type);
            hashCode = hash.Add(text, StringComparer.Ordinal);
        }

        [Key(nameof(Text))]
        [JsonConverter(typeof(Converters.EscapeNullByteConverter))]
        public string Text { get; }

        [Key(nameof(Type))]
        public ExpressionType Type { get; }

        public override bool Equals(object obj)
        {
            var other = obj as Unknown;

            return other != null && Text == other.Text && Type == other.Type;
        }

        public override int GetHashCode()
        {
            return hashCode;
        }

        private readonly int hashCode;
    }
}
