/*
 * Wraps a bool as a literal expression. True and False are shared instances, but equality comes
 * from the value, so new BoolLiteral(true) still equals BoolLiteral.True.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Issue.Rvp
{
    [MessagePackObject]
    [JsonConverter(typeof(RvpExpressionJsonConverter))]
    [Serializable]
    public sealed class BoolLiteral : Literal<bool>
    {
        [SerializationConstructor]
        public BoolLiteral(bool value) : base(value)
        {
        }

        public static BoolLiteral True { get; } = new BoolLiteral(true);
        public static BoolLiteral False { get; } = new BoolLiteral(false);
    }
}
