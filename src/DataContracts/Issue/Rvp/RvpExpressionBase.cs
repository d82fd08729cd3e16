/*
 * Common base for expression nodes. ToString renders a node as indented JSON through one shared
 * RvpExpressionJsonConverter instance.
 */
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Issue.Rvp
{
    [MessagePackObject]
    public class RvpExpressionBase : IRvpExpression
    {
        public override string ToString() =>
            JsonConvert.SerializeObject(this, Formatting.Indented, rvpExpressionJsonConverter);

        private static readonly RvpExpressionJsonConverter rvpExpressionJsonConverter = new RvpExpressionJsonConverter();
    }
}
