/*
 * Immutable expression node that applies an operation to three sub-expressions. It has value
 * equality and a hash computed once from the operation and the arguments, taken in order.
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
    public class TernaryOperation : RvpExpressionBase
    {
        private readonly int hashCode;

        [SerializationConstructor]
        public TernaryOperation(TernaryOperationType operation, IRvpExpression argument1, IRvpExpression argument2, IRvpExpression argument3)
        {
            this.Operation = operation;
            this.Argument1 = argument1;
            this.Argument2 = argument2;
            this.Argument3 = argument3;

            // Argument order counts here, unlike the logical cases of BinaryOperation: swapping
            // Argument1 and Argument2 gives a different node. The cached hash stays valid only
            // while the arguments and their subtrees never change.
            this.hashCode = new HashCode(31_391)
                .Add((int) operation)
                .Add(argument1)
                .Add(argument2)
                .Add(argument3);
        }

        [Key("Operation")]
        public TernaryOperationType Operation { get; }

        [Key("Argument1")]
        public IRvpExpression Argument1 { get; }

        [Key("Argument2")]
        public IRvpExpression Argument2 { get; }

        [Key("Argument3")]
        public IRvpExpression Argument3 { get; }

        public override bool Equals(object obj)
        {
            // object.Equals lets a null argument match a null argument. Non-null arguments are
            // compared recursively through their own Equals, so whole subtrees are compared.
            return obj is TernaryOperation otherVar &&
                   this.Operation == otherVar.Operation &&
                   object.Equals(this.Argument1, otherVar.Argument1) &&
                   object.Equals(this.Argument2, otherVar.Argument2) &&
                   object.Equals(this.Argument3, otherVar.Argument3);
        }

        public override int GetHashCode()
        {
            return this.hashCode;
        }
    }
}
