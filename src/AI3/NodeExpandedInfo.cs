/*
 * Immutable MessagePack message reporting a node path, its new node type and the nodes added,
 * keyed 0 to 2. The using alias fixes Node to the Core VFS node type even though both VFS
 * namespaces are imported.
 */
using System.Collections.Generic;

using Messages.DataContracts.Core.VFS;
using Messages.DataContracts.VFS;
using Node = Messages.DataContracts.Core.VFS.Node;

using MessagePack;

namespace Messages.AI3
{
    [MessagePackObject]
    public sealed class NodeExpandedInfo
    {
        [SerializationConstructor]
        public NodeExpandedInfo(string nodePath, NodeType newNodeType, IEnumerable<Node> nodesAdded)
        {
            NodePath = nodePath;
            NewNodeType = newNodeType;
            NodesAdded = nodesAdded;
        }

        [Key(0)]
        public string NodePath { get; }

        [Key(1)]
        public NodeType NewNodeType { get; }

        [Key(2)]
        public IEnumerable<Node> NodesAdded { get; }
    }
}
