/*
 * Expression node for an operation with no arguments. The operation alone decides equality and the
 * hash, and the hash is computed once because Operation never changes.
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
    public class NullaryOperation : RvpExpressionBase
    {
        private readonly int hashCode;

        [SerializationConstructor]
        public NullaryOperation(NullaryOperationType operation)
        {
            this.Operation = operation;

            this.hashCode = new HashCode(9_001).Add((int) operation);
        }

        [Key("Operation")]
        public NullaryOperationType Operation { get; }

        public override bool Equals(object obj)
        {
            // Any two NullaryOperation instances, including subclass instances, are equal when
            // their operations match.
            return obj is NullaryOperation otherVar && this.Operation == otherVar.Operation;
        }

        public override int GetHashCode()
        {
            return this.hashCode;
        }
    }
}
