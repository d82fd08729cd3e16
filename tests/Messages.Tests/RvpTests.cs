/*
 * Checks the expression-tree contracts. Each node writes itself as a JSON object keyed by its node
 * kind, and RvpExpressionJsonConverter reads such objects back through the IRvpExpression
 * interface. Nodes compare by value, and LogicalOr and LogicalAnd treat their operands as
 * unordered. An RvpPvo carrying trees must survive JSON and MessagePack. Tree builds the same
 * mixed tree on each call, so equality is always tested between separate instances.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Messages.DataContracts.Issue.Rvp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Messages.Tests
{
    public class RvpTests
    {
        /// <summary>
        /// Mixes most node kinds, and several operation types are cast from plain numbers, so the
        /// round trips cover enum values beyond the named ones used elsewhere.
        /// </summary>
        private static IRvpExpression Tree() => new TernaryOperation(
            (TernaryOperationType)1,
            new BinaryOperation(BinaryOperationType.LogicalAnd, new BoolLiteral(true), new NullLiteral()),
            new UnaryOperation((UnaryOperationType)2, new StringLiteral("s")),
            new BinaryOperation(BinaryOperationType.Add, new FloatingPointLiteral(1.5), new NullaryOperation((NullaryOperationType)3)));

        [Fact]
        public void Expressions_AreWrittenAndReadAsJson()
        {
            var sum = new BinaryOperation(BinaryOperationType.Add, new IntLiteral(1), new IntLiteral(2));
            var json = JsonConvert.SerializeObject(sum);
            // Each node is wrapped in an object whose single key names its kind, and the operation
            // enum is written by name.
            Assert.Equal("{\"BinaryOperation\":{\"Operation\":\"Add\",\"Argument1\":{\"IntLiteral\":{\"Value\":1}},\"Argument2\":{\"IntLiteral\":{\"Value\":2}}}}", json);
            Assert.Equal(sum, JsonConvert.DeserializeObject<BinaryOperation>(json));
            // Reading through the interface needs the converter, which picks the node type from
            // that key.
            Assert.Equal(sum, JsonConvert.DeserializeObject<IRvpExpression>(json, new RvpExpressionJsonConverter()));
            // ToString gives the same JSON, indented.
            Assert.Equal(JToken.Parse(json).ToString(Formatting.Indented), sum.ToString());

            var tree = Tree();
            Assert.Equal(tree, JsonConvert.DeserializeObject<IRvpExpression>(JsonConvert.SerializeObject(tree), new RvpExpressionJsonConverter()));
            var unknown = new Unknown("text", (ExpressionType)4);
            Assert.Equal(unknown, JsonConvert.DeserializeObject<IRvpExpression>(JsonConvert.SerializeObject(unknown), new RvpExpressionJsonConverter()));

            // A key that names no known node kind makes the converter throw
            // NotImplementedException.
            Assert.Throws<NotImplementedException>(() => JsonConvert.DeserializeObject<IRvpExpression>("{\"Other\":{}}", new RvpExpressionJsonConverter()));
        }

        [Fact]
        public void Expressions_CompareByValue()
        {
            IRvpExpression a = new StringLiteral("a"), b = new IntLiteral(2);
            // The operands of LogicalOr and LogicalAnd can be swapped without breaking equality.
            // The hash codes match too, since the swapped node is found in a HashSet.
            Assert.Equal(new BinaryOperation(BinaryOperationType.LogicalOr, a, b), new BinaryOperation(BinaryOperationType.LogicalOr, b, a));
            Assert.Equal(new BinaryOperation(BinaryOperationType.LogicalAnd, a, b), new BinaryOperation(BinaryOperationType.LogicalAnd, b, a));
            Assert.Contains(new BinaryOperation(BinaryOperationType.LogicalOr, b, a), new HashSet<IRvpExpression> { new BinaryOperation(BinaryOperationType.LogicalOr, a, b) });
            // For Substract the operand order matters, and a different operation type never
            // compares equal.
            Assert.NotEqual(new BinaryOperation(BinaryOperationType.Substract, a, b), new BinaryOperation(BinaryOperationType.Substract, b, a));
            Assert.NotEqual(new BinaryOperation(BinaryOperationType.LogicalOr, a, b), new BinaryOperation(BinaryOperationType.LogicalAnd, a, b));
            Assert.Equal(new IntLiteral(2), new IntLiteral(2));
            Assert.Equal(new IntLiteral(2).GetHashCode(), new IntLiteral(2).GetHashCode());
            Assert.NotEqual(new IntLiteral(2), new IntLiteral(3));
            Assert.Equal(new NullLiteral(), new NullLiteral());
            Assert.Equal(Tree(), Tree());
            Assert.Equal(Tree().GetHashCode(), Tree().GetHashCode());
        }

        [Fact]
        public void RvpPvo_RoundTripsThroughJsonAndMessagePack()
        {
            // The request path contains an embedded null character, which both serializers must
            // keep.
            var pvo = new RvpPvo((RvpGrammar)1, "/path\0x", Tree(), new IntLiteral(7));
            var json = JsonConvert.DeserializeObject<RvpPvo>(JsonConvert.SerializeObject(pvo));
            Assert.Equal("/path\0x", json.RequestPath);
            Assert.Equal(pvo, json);

            var packed = MessagePackSerializer.Deserialize<RvpPvo>(MessagePackSerializer.Serialize(pvo));
            // MessagePack must restore the interface-typed Condition as the concrete
            // TernaryOperation, not just an equal value.
            Assert.IsType<TernaryOperation>(packed.Condition);
            Assert.Equal(pvo, packed);
            Assert.Equal(pvo.GetHashCode(), packed.GetHashCode());
        }
    }
}
