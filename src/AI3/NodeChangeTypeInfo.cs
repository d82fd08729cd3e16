/*
 * Immutable MessagePack message pairing a node path with the node's new type, keyed 0 and 1 and
 * set only through the constructor.
 */
using Messages.DataContracts.VFS;

using MessagePack;

namespace Messages.AI3
{
    [MessagePackObject]
    public sealed class NodeChangeTypeInfo
    {
        [SerializationConstructor]
        public NodeChangeTypeInfo(string nodePath, NodeType newNodeType)
        {
            NodePath = nodePath;
            NewNodeType = newNodeType;
        }

        [Key(0)]
        public string NodePath { get; }

        [Key(1)]
        public NodeType NewNodeType { get; }
    }
}
