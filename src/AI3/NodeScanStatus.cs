/*
 * Immutable MessagePack message pairing a physical path with a node status, keyed 0 and 1 and set
 * only in the constructor.
 */
using Messages.DataContracts.VFS;

using MessagePack;

namespace Messages.AI3
{
    [MessagePackObject]
    public sealed class NodeScanStatus
    {
        [SerializationConstructor]
        public NodeScanStatus(string physicalPath, NodeStatus status)
        {
            PhysicalPath = physicalPath;
            Status = status;
        }

        [Key(0)]
        public string PhysicalPath { get; }

        [Key(1)]
        public NodeStatus Status { get; }
    }
}
