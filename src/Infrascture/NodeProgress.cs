/*
 * Reports one node's status for one scan application type, identified by node path. The three
 * immutable values travel as a MessagePack array in the order path, app type, status.
 */
using MessagePack;
using Messages.DataContracts.Enums;
using Messages.DataContracts.VFS;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class NodeProgress
    {
        [SerializationConstructor]
        public NodeProgress(string nodePath, ScanAppType scanAppType, NodeStatus nodeStatus)
        {
            NodePath = nodePath;
            ScanAppType = scanAppType;
            NodeStatus = nodeStatus;
        }

        [Key(0)] 
        public string NodePath { get; }

        [Key(1)]
        public ScanAppType ScanAppType { get; }

        [Key(2)]
        public NodeStatus NodeStatus { get; }
    }
}
