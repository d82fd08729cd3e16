/*
 * Wraps a string as a literal expression. Equality is ordinal string equality through
 * object.Equals, and a null string hashes as 0.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Issue.Rvp
{
    [MessagePackObject]
    [JsonConverter(typeof(RvpExpressionJsonConverter))]
    [Serializable]
    public sealed class StringLiteral : Literal<string>
    {
        [SerializationConstructor]
        public StringLiteral(string value) : base(value)
        {
        }
    }
}
