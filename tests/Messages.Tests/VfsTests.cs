/*
 * Unit tests for the node-tree container and its nodes: path lookups, adding nodes by kind,
 * removed-node tracking, per-core scan flags, status and progress helpers, and MessagePack and
 * Json.NET round trips. The Folder and File helpers build nodes, and Tree joins them into a fresh
 * two-node tree for each test, so no test sees another's changes. The assertions fix the contracts
 * that container and node code must keep.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MessagePack;
using Messages.AI3;
using Messages.DataContracts;
using Messages.DataContracts.Enums;
using Messages.DataContracts.VFS;
using Messages.Extensions;
using Newtonsoft.Json;
using Xunit;
using CoreNode = Messages.DataContracts.Core.VFS.Node;

namespace Messages.Tests
{
    public class VfsTests
    {
        /// <summary>
        /// Folder nodes get no scan core and are left out of scanning, which NodeStatusAndKinds
        /// relies on.
        /// </summary>
        private static Node Folder(string physicalPath, string nodePath) =>
            new Node(physicalPath, nodePath, ScanAppType.None) { NodeType = NodeType.Folder };

        /// <summary>
        /// File nodes start with Java as their only core to scan and are marked for scanning; only
        /// the node type varies.
        /// </summary>
        private static Node File(string physicalPath, string nodePath, NodeType type = NodeType.File) =>
            new Node(physicalPath, nodePath, ScanAppType.Java) { NodeType = type, IncludeInScan = true };

        /// <summary>
        /// The root's node path is "." and the file sits under it, so GetParent on the file is
        /// expected to find the root.
        /// </summary>
        private static (Vfs Vfs, Node Root, Node File) Tree()
        {
            var root = Folder(@"C:\p", ".");
            var file = File(@"C:\p\a.java", @".\a.java");
            return (new Vfs(Guid.NewGuid(), @"C:\p", new[] { root, file }), root, file);
        }

        [Fact]
        public void Vfs_FindsNodesAndParents()
        {
            var (vfs, root, file) = Tree();
            Assert.Same(root, vfs.RootNode);
            Assert.Same(file, vfs[@"C:\p\a.java"]);
            // Physical-path lookup must ignore case.
            Assert.Same(file, vfs[@"C:\P\A.JAVA"]);
            // Relative-path lookup must ignore case too.
            Assert.Same(file, vfs.RelativeNodes[@".\A.JAVA"]);
            Assert.Same(root, vfs.GetParent(file));
            Assert.Null(vfs.GetParent(root));
        }

        [Fact]
        public void Vfs_AddsNodesByKind()
        {
            var (vfs, root, file) = Tree();
            Assert.Same(root, vfs.RelativeNodes["."]);
            var entry = File(@"C:\p\b.java", @".\b.java");
            vfs.Add(NodeAddType.FolderEntryData, root, new[] { entry });
            Assert.Same(entry, vfs[@"C:\p\b.java"]);
            Assert.Same(entry, vfs.RelativeNodes[@".\b.java"]);
            // Folder entries may not be added under a file node.
            Assert.Throws<InvalidOperationException>(() => vfs.Add(NodeAddType.FolderEntryData, file, new[] { entry }));

            var decompiled = File(@"C:\p\a.java\x", @".\a.java\x", NodeType.DecompiledData);
            var plain = File(@"C:\p\a.java\y", @".\a.java\y");
            vfs.Add(NodeAddType.DecompiledData, file, new[] { decompiled, plain });
            Assert.Same(decompiled, vfs[@"C:\p\a.java\x"]);
            Assert.Null(vfs[@"C:\p\a.java\y"]);
            Assert.Same(file, vfs.GetParent(decompiled));

            var removed = File(@"C:\p\c.java", @".\c.java");
            removed.LifeTimeStatus = LifeTimeStatus.Removed;
            vfs.AddRemoved(new[] { removed });
            // The key differs in case from the added node's path, so removed nodes are also
            // matched regardless of case.
            Assert.Same(removed, vfs.RelativeRemovedNodes[@".\C.java"]);
            // Adding the same removed node twice is rejected.
            Assert.Throws<ArgumentException>(() => vfs.AddRemoved(new[] { removed }));
            Assert.Throws<ArgumentException>(() => vfs.AddRemoved(new[] { File(@"C:\p\d.java", @".\d.java") }));
            Assert.Equal(LifeTimeStatus.Present, new Node("x", "y", ScanAppType.None).LifeTimeStatus);
            vfs.ClearRemovedNodes();
            Assert.Empty(vfs.RemovedNodes);
            Assert.Empty(vfs.RelativeRemovedNodes);
        }

        [Fact]
        public void NodeScanState()
        {
            var (vfs, _, file) = Tree();
            const string path = @"C:\p\a.java";
            // Flags are combined: the Java core set by the File helper stays and PmTaint is added.
            vfs.ShouldScanByCore(path, ScanAppType.PmTaint);
            Assert.Equal(ScanAppType.Java | ScanAppType.PmTaint, file.ScanByCores);
            vfs.ShouldNotScanByCore(path, ScanAppType.Java);
            Assert.Equal(ScanAppType.PmTaint, file.ScanByCores);

            // Scanning and scanned flags move together: finishing clears the scanning bit and sets
            // the scanned bit, and starting again clears the scanned bit.
            vfs.SetScanningByCore(path, ScanAppType.PmTaint);
            Assert.Equal(ScanAppType.PmTaint, file.ScanningByCores);
            vfs.SetScannedByCore(path, ScanAppType.PmTaint);
            Assert.Equal(ScanAppType.None, file.ScanningByCores);
            Assert.Equal(ScanAppType.PmTaint, file.ScannedByCores);
            vfs.SetScanningByCore(path, ScanAppType.PmTaint);
            Assert.Equal(ScanAppType.None, file.ScannedByCores);

            // The highest level is kept, so a later Low does not lower an earlier High.
            file.UpdateIssueLevel(IssueLevel.High);
            file.UpdateIssueLevel(IssueLevel.Low);
            Assert.Equal(IssueLevel.High, file.MaxIssueLevel);
            // Skipping clears all three core masks but leaves the issue level alone.
            file.SkipScanByCore();
            Assert.Equal(ScanAppType.None, file.ScanByCores | file.ScanningByCores | file.ScannedByCores);
            Assert.Equal(IssueLevel.High, file.MaxIssueLevel);
            // An unknown physical path throws instead of being ignored.
            Assert.Throws<InvalidOperationException>(() => vfs.SetScannedByCore(@"C:\p\missing", ScanAppType.Java));
        }

        [Fact]
        public void NodeStatusAndKinds()
        {
            // The receiver is the set of cores to scan, and the arguments are the scanning and
            // scanned sets; with nothing to scan the node counts as scanned.
            Assert.Equal(NodeStatus.Scanned, ScanAppType.None.GetNodeStatus(ScanAppType.None, ScanAppType.None));
            Assert.Equal(NodeStatus.Unknown, ScanAppType.Java.GetNodeStatus(ScanAppType.None, ScanAppType.None));
            Assert.Equal(NodeStatus.Processing, (ScanAppType.Java | ScanAppType.PmTaint).GetNodeStatus(ScanAppType.Java, ScanAppType.None));
            Assert.Equal(NodeStatus.Scanned, ScanAppType.Java.GetNodeStatus(ScanAppType.None, ScanAppType.Java));
            // Three cores are to be scanned and one is done, so 1 of 3 gives 33 with the fraction
            // dropped.
            Assert.Equal(33, (ScanAppType.Java | ScanAppType.PmTaint | ScanAppType.Fingerprint).Progress(ScanAppType.Java));
            Assert.Equal(100, ScanAppType.None.Progress(ScanAppType.None));
            // 0b1011 has bits 0, 1 and 3 set, which makes three.
            Assert.Equal(3, VFSStatusHelper.NumberOfSetBits(0b1011));

            var node = File("f", "f");
            node.UpdateNodeStatus(NodeStatus.Processing, ScanAppType.Java);
            Assert.Equal(ScanAppType.Java, node.ScanningByCores);
            node.UpdateNodeStatus(NodeStatus.Scanned, ScanAppType.Java);
            Assert.Equal(ScanAppType.Java, node.ScannedByCores);

            var kinds = (NodeType[])Enum.GetValues(typeof(NodeType));
            // FileWithEntry counts as a file but not as a file entry, and Folder is the only
            // folder kind.
            Assert.Equal(new[] { NodeType.File, NodeType.FileWithEntry, NodeType.FileWithDecompiledData, NodeType.DecompiledData }, kinds.Where(x => x.IsFile()));
            Assert.Equal(new[] { NodeType.Folder }, kinds.Where(x => x.IsFolder()));
            Assert.Equal(new[] { NodeType.File, NodeType.FileWithDecompiledData, NodeType.DecompiledData }, kinds.Where(x => x.IsFileEntry()));
            Assert.Equal(new[] { NodeType.FileWithEntry, NodeType.FileWithDecompiledData }, kinds.Where(x => x.IsFileWithEntry()));
            Assert.True(node.IsIncludeInScan());
            Assert.False(Folder("d", "d").IsIncludeInScan());
        }

        [Fact]
        public void VfsAndNodePayloads_RoundTrip()
        {
            var (vfs, _, _) = Tree();
            // After the MessagePack round trip the lookups still ignore case, and the root and
            // core flags survive.
            var packed = MessagePackSerializer.Deserialize<Vfs>(MessagePackSerializer.Serialize(vfs));
            Assert.Equal(vfs.Id, packed.Id);
            Assert.Equal(@".\a.java", packed[@"C:\P\A.JAVA"].NodePath);
            Assert.Equal(".", packed.RootNode.NodePath);
            Assert.Equal(ScanAppType.Java, packed[@"C:\p\a.java"].ScanByCores);

            var related = MessagePackSerializer.Deserialize<RelatedFilesInfo>(MessagePackSerializer.Serialize(new RelatedFilesInfo("a", new[] { "B.cs" })));
            // After the round trip the related file name still matches regardless of case.
            Assert.Contains("b.cs", (ICollection<string>)related.RelatedFiles);

            T Packed<T>(T value) => MessagePackSerializer.Deserialize<T>(MessagePackSerializer.Serialize(value));
            T Json<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));

            var expanded = new NodeExpandedInfo(@".\a.jar", NodeType.FileWithEntry, new[] { new CoreNode(NodeType.File, true, @".\a.jar\b.class", @"C:\p\a.jar\b.class") });
            // Both serializers must keep the new node type and the added nodes' paths and scan
            // flags.
            foreach (var copy in new[] { Packed(expanded), Json(expanded) })
            {
                Assert.Equal(NodeType.FileWithEntry, copy.NewNodeType);
                Assert.Equal(@"C:\p\a.jar\b.class", copy.NodesAdded.Single().PhysicalPath);
                Assert.True(copy.NodesAdded.Single().IncludeInScan);
            }

            foreach (var copy in new[] { Packed(new NodeScanStatus("f", NodeStatus.Processing)), Json(new NodeScanStatus("f", NodeStatus.Processing)) })
            {
                Assert.Equal(NodeStatus.Processing, copy.Status);
            }

            // The generic added-nodes message must round trip with the Node type it is given.
            var added = new Messages.Infrascture.VFS.NodesAddedInfo<Node>(".", NodeAddType.UnpackedData, new[] { File("x", "y") });
            Assert.Equal("y", Packed(added).Nodes.Single().NodePath);
            Assert.Equal(NodeAddType.UnpackedData, Packed(added).AddType);
        }
    }
}
