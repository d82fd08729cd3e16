/*
 * Wraps a double as a literal expression. Equality and hashing come from Literal<double>, so only
 * another Literal<double> with an equal value can match.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Issue.Rvp
{
    [MessagePackObject]
    [JsonConverter(typeof(RvpExpressionJsonConverter))]
    [Serializable]
    public sealed class FloatingPointLiteral : Literal<double>
    {
        [SerializationConstructor]
        public FloatingPointLiteral(double value) : base(value)
        {
        }
    }
}
