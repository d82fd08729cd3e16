/*
 * Reports nodes added under a node path, tagged with an add type. Nodes keeps the given sequence,
 * so a lazy sequence is enumerated only when it is serialised, and each enumeration runs it again.
 */
using System.Collections.Generic;
using MessagePack;
using Messages.DataContracts.Enums;
using Messages.DataContracts.VFS;

namespace Messages.Infrascture.VFS
{
    [MessagePackObject]
    public sealed class NodesAddedInfo<TNode>
    {
        [SerializationConstructor]
        public NodesAddedInfo(string nodePath, NodeAddType addType, IEnumerable<TNode> nodes)
        {
            NodePath = nodePath;
            AddType = addType;
            Nodes = nodes;
        }

        [Key(0)]
        public string NodePath { get; }

        [Key(1)]
        public NodeAddType AddType { get; }

        [Key(2)]
        public IEnumerable<TNode> Nodes { get; }
    }
}
