/*
 * Reports a VFS node's lifetime status, keyed by the node's path.
 */
using MessagePack;
using Messages.DataContracts.VFS;
using Newtonsoft.Json;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class NodeLifeTimeStatusInfo
    {
        /// <summary>
        /// Copies the path and status from a node. A null node throws NullReferenceException before
        /// the other constructor runs.
        /// </summary>
        public NodeLifeTimeStatusInfo(Node node)
            : this(node.NodePath, node.LifeTimeStatus)
        {
        }

        /// <summary>
        /// Both Json.NET and MessagePack build instances through this overload, not the Node one.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public NodeLifeTimeStatusInfo(string nodePath, LifeTimeStatus status)
        {
            NodePath = nodePath;
            Status = status;
        }

        [Key(0)]
        public string NodePath { get; }

        [Key(1)]
        public LifeTimeStatus Status { get; }
    }
}
