/*
 * Immutable expression node that applies one operation to a single sub-expression. Two nodes are
 * equal when both the operation and the argument are equal.
 */
using System;
using MessagePack;
using Newtonsoft.Json;
using Utilities.Common;

namespace Messages.DataContracts.Issue.Rvp
{
    [MessagePackObject]
    [JsonConverter(typeof(RvpExpressionJsonConverter))]
    [Serializable]
    public class UnaryOperation : RvpExpressionBase
    {
        private readonly int hashCode;

        [SerializationConstructor]
        public UnaryOperation(UnaryOperationType operation, IRvpExpression argument)
        {
            this.Operation = operation;
            this.Argument = argument;

            // The hash is cached once, as in the other node types. It stays consistent with Equals
            // only while Argument and its subtree remain unchanged.
            this.hashCode = new HashCode(73_589)
                .Add((int) operation)
                .Add(argument);
        }

        [Key("Operation")]
        public UnaryOperationType Operation { get; }

        [Key("Argument")]
        public IRvpExpression Argument { get; }

        public override bool Equals(object obj)
        {
            return obj is UnaryOperation otherVar &&
                   this.Operation == otherVar.Operation &&
                   object.Equals(this.Argument, otherVar.Argument);
        }

        public override int GetHashCode()
        {
            return this.hashCode;
        }
    }
}
