/*
 * Literal expression whose Value is always null. Any two instances are therefore equal and share
 * one hash.
 */
using MessagePack;
using Newtonsoft.Json;
using System;

namespace Messages.DataContracts.Issue.Rvp
{
    [MessagePackObject]
    [JsonConverter(typeof(RvpExpressionJsonConverter))]
    [Serializable]
    public sealed class NullLiteral : Literal<object>
    {
        [SerializationConstructor]
        public NullLiteral() : base(null)
        {
        }
    }
}
