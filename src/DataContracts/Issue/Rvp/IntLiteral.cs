/*
 * Wraps an int as a literal expression. IntLiteral(1) never equals FloatingPointLiteral(1.0),
 * because Literal<int> and Literal<double> are distinct types.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Issue.Rvp
{
    [MessagePackObject]
    [JsonConverter(typeof(RvpExpressionJsonConverter))]
    [Serializable]
    public sealed class IntLiteral : Literal<int>
    {
        [SerializationConstructor]
        public IntLiteral(int value) : base(value)
        {
        }
    }
}
