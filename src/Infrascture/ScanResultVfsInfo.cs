/*
 * Two MessagePack contracts share this name and differ only in generic arity. The non-generic one
 * addresses a scan result's VFS by result and project ids. The generic one carries the VFS itself:
 * a root node, the project's nodes and the removed nodes.
 */
using System;
using System.Collections.Generic;
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class ScanResultVfsInfo
    {
        [SerializationConstructor]
        public ScanResultVfsInfo(Guid scanResultId, Guid projectId)
        {
            ScanResultId = scanResultId;
            ProjectId = projectId;
        }

        [Key(0)]
        public Guid ScanResultId { get; }

        [Key(1)]
        public Guid ProjectId { get; }
    }

    /// <summary>
    /// TNode must be serialisable by MessagePack. Both collections are stored as given, without
    /// copying.
    /// </summary>
    [MessagePackObject]
    public sealed class ScanResultVfsInfo<TNode>
    {
        [SerializationConstructor]
        public ScanResultVfsInfo(Guid scanResultId, TNode root, IReadOnlyCollection<TNode> projectVfs,
            IReadOnlyCollection<TNode> removedNodes)
        {
            ScanResultId = scanResultId;
            Root = root;
            ProjectVfs = projectVfs;
            RemovedNodes = removedNodes;
        }

        [Key(0)]
        public Guid ScanResultId { get; }

        [Key(1)]
        public TNode Root { get; }

        [Key(2)]
        public IReadOnlyCollection<TNode> ProjectVfs { get; }
        
        [Key(3)]
        public IReadOnlyCollection<TNode> RemovedNodes { get; }
    }
}
