/*
 * Serializable record of one virtual file-system node: its type, whether it is included in scans,
 * its tree path and its physical path. The two paths are fixed at construction, while type and
 * scan flag stay settable afterwards.
 */
using System.Diagnostics;
using MessagePack;
using Messages.DataContracts.VFS;
using Newtonsoft.Json;

namespace Messages.DataContracts.Core.VFS
{
    [DebuggerDisplay("{NodeType}:\"{NodePath}\"")]
    [MessagePackObject]
    public class Node
    {
        [JsonConstructor]
        [SerializationConstructor]
        public Node(NodeType nodeType, bool includeInScan, string nodePath, string physicalPath)
        {
            NodeType = nodeType;
            IncludeInScan = includeInScan;
            NodePath = nodePath;
            PhysicalPath = physicalPath;
        }

        /// <summary>
        /// Leaves IncludeInScan at its default false, so use the four-argument constructor whenever
        /// the flag must be carried.
        /// </summary>
        public Node(NodeType nodeType, string nodePath, string physicalPath)
        {
            NodeType = nodeType;
            NodePath = nodePath;
            PhysicalPath = physicalPath;
        }

        [Key(0)]
        public NodeType NodeType { get; set; }

        [Key(1)]
        public bool IncludeInScan { get; set; }

        [Key(2)]
        public string NodePath { get; }

        [Key(3)]
        public string PhysicalPath { get; }
    }
}
