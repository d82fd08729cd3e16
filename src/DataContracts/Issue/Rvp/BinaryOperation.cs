/*
 * Represents an immutable expression node that applies a binary operation to two sub-expressions.
 * It has value equality and a hash computed once in the constructor. Equals and GetHashCode agree
 * with each other. LogicalOr and LogicalAnd match their arguments in either order, and every other
 * operation compares them position by position.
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
    public class BinaryOperation : RvpExpressionBase
    {
        private readonly int hashCode;

        [SerializationConstructor]
        public BinaryOperation(BinaryOperationType operation, IRvpExpression argument1, IRvpExpression argument2)
        {
            this.Operation = operation;
            this.Argument1 = argument1;
            this.Argument2 = argument2;

            // The hash is computed once at construction, which is sound only while the arguments
            // never change afterwards. For LogicalOr and LogicalAnd the argument hashes are summed,
            // so their order does not count, as in Equals.
            var hash = new HashCode(100_853).Add((int) operation);
            // Example: Or(a, b) and Or(b, a) add the same sum of argument hashes, so they hash
            // alike. A null argument contributes 0 to the sum, and the unchecked addition wraps
            // instead of throwing on overflow.
            this.hashCode = operation == BinaryOperationType.LogicalOr || operation == BinaryOperationType.LogicalAnd
                ? hash.Add(unchecked((argument1?.GetHashCode() ?? 0) + (argument2?.GetHashCode() ?? 0)))
                : hash.Add(argument1).Add(argument2);
        }

        [Key("Operation")]
        public BinaryOperationType Operation { get; }

        [Key("Argument1")]
        public IRvpExpression Argument1 { get; }

        [Key("Argument2")]
        public IRvpExpression Argument2 { get; }

        public override bool Equals(object obj)
        {
            // The operations must match before any argument is looked at. After that,
            // object.Equals treats two null arguments as equal and otherwise defers to each
            // argument's own Equals.
            if (!(obj is BinaryOperation other) || this.Operation != other.Operation)
                return false;

            // The second pairing is the swapped one, which lets Or(a, b) equal Or(b, a). Other
            // operations fall through to the positional check below.
            if (other.Operation == BinaryOperationType.LogicalOr || other.Operation == BinaryOperationType.LogicalAnd)  // comutative operations
                return object.Equals(this.Argument1, other.Argument1) && object.Equals(this.Argument2, other.Argument2) ||
                       object.Equals(this.Argument2, other.Argument1) && object.Equals(this.Argument1, other.Argument2);

            return object.Equals(this.Argument1, other.Argument1) && object.Equals(this.Argument2, other.Argument2);
        }

        public override int GetHashCode()
        {
            return this.hashCode;
        }
    }
}
