/*
 * Immutable RVP value carrying a grammar, a request path, and condition and argument expressions.
 * MessagePack writes it under string keys named after the properties, and JSON sends both
 * expressions through RvpExpressionJsonConverter. The hash is computed once in the constructor,
 * and Equals compares the same four values.
 */
using System;

using MessagePack;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using Utilities.Common;

namespace Messages.DataContracts.Issue.Rvp
{
    [Serializable]
    [MessagePackObject]
    public class RvpPvo
    {
        public RvpPvo(RvpGrammar grammar, string requestPath, IRvpExpression condition, IRvpExpression argument)
        {
            Grammar = grammar;
            RequestPath = requestPath;
            Condition = condition;
            Argument = argument;

            // Precomputed from a fixed seed, the grammar's number, an ordinal hash of the path and
            // both expressions' hashes. Caching it holds up because every property is get-only.
            var hash = new HashCode(29023);
            hash = hash.Add((int)grammar);
            hash = hash.Add(requestPath, StringComparer.Ordinal);
            hash = hash.Add(condition);
            hashCode = hash.Add(argument);
        }

        [Key(nameof(Grammar))]
        [JsonConverter(typeof(StringEnumConverter))]
        public RvpGrammar Grammar { get; }

        [Key(nameof(RequestPath))]
        [JsonConverter(typeof(Converters.EscapeNullByteConverter))]
        public string RequestPath { get; }

        [Key(nameof(Condition))]
        [JsonConverter(typeof(RvpExpressionJsonConverter))]
        public IRvpExpression Condition { get; }

        [Key(nameof(Argument))]
        [JsonConverter(typeof(RvpExpressionJsonConverter))]
        public IRvpExpression Argument { get; }

        public override bool Equals(object obj)
        {
            var other = obj as RvpPvo;

            // String == compares ordinally, and static object.Equals treats two null expressions
            // as equal before calling the instance Equals.
            return other != null && Grammar == other.Grammar && RequestPath == other.RequestPath && Equals(Condition, other.Condition) && Equals(Argument, other.Argument);
        }

        public override int GetHashCode()
        {
            return hashCode;
        }

        private readonly int hashCode;
    }
}
