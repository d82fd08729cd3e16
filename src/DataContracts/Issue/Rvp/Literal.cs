/*
 * Base for literal expressions that hold one immutable Value of type T. Equality is by value, and
 * the hash is fixed once in the constructor.
 */
using System;
using MessagePack;
using Messages.Converters;
using Newtonsoft.Json;
using Utilities.Common;

namespace Messages.DataContracts.Issue.Rvp
{
    [MessagePackObject]
    [JsonConverter(typeof(RvpExpressionJsonConverter))]
    [Serializable]
    public abstract class Literal<T> : RvpExpressionBase
    {
        private readonly int hashCode;

        [SerializationConstructor]
        protected Literal(T value)
        {
            this.Value = value;

            // A null value, as in NullLiteral, contributes 0 here.
            this.hashCode = new HashCode(77_893).Add(value?.GetHashCode() ?? 0);
        }

        [Key("Value")]
        [JsonConverter(typeof(EscapeNullByteConverter))]
        public T Value { get; }

        public override bool Equals(object obj)
        {
            // Any Literal<T> with an equal Value matches, not only an instance of the same
            // subclass. object.Equals makes two null values equal.
            var other = obj as Literal<T>;
            return other != null && object.Equals(this.Value, other.Value);
        }

        public override int GetHashCode()
        {
            return this.hashCode;
        }
    }
}
