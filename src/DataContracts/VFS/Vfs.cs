/*
 * Holds one scan's nodes keyed by physical path, plus removed nodes kept apart and never
 * serialized. Lazily built case-insensitive indexes look nodes up by node path. Each add method
 * writes to the physical dictionary and writes to the node-path index only if that index already
 * exists. Otherwise the index is built later from the current dictionary, so both views stay in
 * step. Per-core state changes find their node by physical path and throw if it is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MessagePack;

using Messages.DataContracts.Enums;
using Messages.Formatters;

using Newtonsoft.Json;

namespace Messages.DataContracts.VFS;


[MessagePackObject(keyAsPropertyName:false)]
public sealed class Vfs
{
    /// <summary>
    /// Built from PhysicalNodes on first read. ToDictionary throws if two nodes share a NodePath
    /// that differs only by case.
    /// </summary>
    private Lazy<Dictionary<string, Node>> _relativeNodes;
    private Lazy<Dictionary<string, Node>> _relativeRemovedNodes;

    [JsonConstructor]
    [SerializationConstructor]
    public Vfs(Guid id, Guid scanResultId, string rootNodePath,
               Dictionary<string, Node> physicalNodes)
    {
        Id = id;
        ScanResultId = scanResultId;
        RootNodePath = rootNodePath;
        PhysicalNodes = physicalNodes;
        // Starts empty on every construction, deserialization included, because removed nodes are
        // not serialized.
        PhysicalRemovedNodes = new Dictionary<string, Node>(StringComparer.OrdinalIgnoreCase);

        _relativeNodes = new Lazy<Dictionary<string, Node>>(
            () => PhysicalNodes.ToDictionary(x => x.Value.NodePath, x => x.Value, StringComparer.OrdinalIgnoreCase)
        );

        _relativeRemovedNodes = new Lazy<Dictionary<string, Node>>(
            () => PhysicalRemovedNodes.ToDictionary(x => x.Value.NodePath, x => x.Value, StringComparer.OrdinalIgnoreCase)
        );

        // Finds the node whose NodePath is exactly "." by ordinal comparison. If there is none,
        // FirstOrDefault returns a default pair and RootNode is null.
        RootNode = physicalNodes
                  .Where(x => x.Value.NodePath == ".")
                  .FirstOrDefault()
                  .Value;
    }

    /// <summary>
    /// Gets a new Id. ToDictionary throws if two nodes share a physical path when case is ignored.
    /// </summary>
    public Vfs(Guid scanResultId, string rootNodePath, IEnumerable<Node> nodes) 
        : this(Guid.NewGuid(), scanResultId, rootNodePath, nodes.ToDictionary(x => x.PhysicalPath, x => x, StringComparer.OrdinalIgnoreCase))
    {
    }
    
    /// <summary>
    /// Uses the given dictionary as it is, so physical-path lookups follow that dictionary's own
    /// comparer.
    /// </summary>
    public Vfs(Guid scanResultId, string rootNodePath, Dictionary<string, Node> nodes) 
        : this(Guid.NewGuid(), scanResultId, rootNodePath, nodes)
    {
    }

    [Key(0)]
    public Guid Id { get; }
    
    [Key(1)]
    public Guid ScanResultId { get; }

    [Key(2)]
    public string RootNodePath { get; }

    /// <summary>
    /// The formatter is given StringComparison.OrdinalIgnoreCase along with the dictionary.
    /// </summary>
    [Key(3)]
    [MessagePackFormatter(typeof(DictionaryFormatter<Node>), StringComparison.OrdinalIgnoreCase)]
    public Dictionary<string, Node> PhysicalNodes { get; }

    [IgnoreMember]
    [JsonIgnore]
    public IReadOnlyCollection<Node> Nodes => PhysicalNodes.Values;

    [IgnoreMember]
    [JsonIgnore]
    public IReadOnlyDictionary<string, Node> RelativeNodes => _relativeNodes.Value;
    
    [IgnoreMember]
    [JsonIgnore]
    public IReadOnlyCollection<Node> RemovedNodes => PhysicalRemovedNodes.Values;
    
    [IgnoreMember]
    [JsonIgnore]
    public Dictionary<string, Node> PhysicalRemovedNodes { get; private set; }
    
    [IgnoreMember]
    [JsonIgnore]
    public IReadOnlyDictionary<string, Node> RelativeRemovedNodes => _relativeRemovedNodes.Value;
    
    /// <summary>
    /// Returns null for an unknown path instead of throwing.
    /// </summary>
    [IgnoreMember]
    [JsonIgnore]
    public Node? this[string physicalPath] => PhysicalNodes.TryGetValue(physicalPath, out var node) ? node : null;

    #region Manage nodes

    /// <summary>
    /// Detects a new entry by the count growing. A node not marked Removed, or a path already
    /// present, throws ArgumentException. Nodes handled before the failing one stay added.
    /// </summary>
    public void AddRemoved(IEnumerable<Node> nodes)
    {
        foreach (var node in nodes)
        {
            var removedNodeCounter = PhysicalRemovedNodes.Count;

            if (node.LifeTimeStatus == LifeTimeStatus.Removed)
            {
                PhysicalRemovedNodes[node.PhysicalPath] = node;
            }

            if (removedNodeCounter < PhysicalRemovedNodes.Count)
            {
                if (_relativeRemovedNodes.IsValueCreated)
                {
                    _relativeRemovedNodes.Value[node.NodePath] = node;
                }
            }
            else
            {
                throw new ArgumentException(node.LifeTimeStatus == LifeTimeStatus.Removed
                                                ? $"Node \"{node.PhysicalPath}\" already added!"
                                                : $"Node \"{node.PhysicalPath}\" hasn't valid life time status! Expected \"{nameof(LifeTimeStatus.Removed)}\".",
                                            nameof(nodes));
            }
        }
    }
    
    /// <summary>
    /// An addType not listed below does nothing.
    /// </summary>
    public void Add(NodeAddType addType, Node targetNode, IEnumerable<Node> nodes)
    {
        switch (addType)
        {
            case NodeAddType.FolderEntryData:
                AddFolderEntryData(targetNode, nodes);
                break;
            case NodeAddType.DecompiledData:
                AddDecompiledData(targetNode, nodes);
                break;
            case NodeAddType.UnpackedData:
                AddUnpackedData(targetNode, nodes);
                break;
            case NodeAddType.VirtualFolder:
                AddVirtualFolder(targetNode, nodes);
                break;
        }
    }

    public void ClearRemovedNodes()
    {
        PhysicalRemovedNodes.Clear();

        if (_relativeRemovedNodes.IsValueCreated)
        {
            _relativeRemovedNodes.Value.Clear();
        }
    }
    
    /// <summary>
    /// Throws unless the target is a folder or virtual folder. A node whose physical path already
    /// exists replaces the stored one.
    /// </summary>
    private void AddFolderEntryData(Node targetNode, IEnumerable<Node> folderEntryNodes)
    {
        if (targetNode.NodeType != NodeType.Folder &&
            targetNode.NodeType != NodeType.VirtualFolder)
        {
            throw new InvalidOperationException(
                $"Неверный тип узла. Задание содержимого доступно только для узлов типа {NodeType.Folder} или {NodeType.VirtualFolder}.");
        }

        foreach (var node in folderEntryNodes)
        {
            PhysicalNodes[node.PhysicalPath] = node;

            if (_relativeNodes.IsValueCreated)
            {
                _relativeNodes.Value[node.NodePath] = node;
            }
        }
    }

    private void AddUnpackedData(Node targetNode, IEnumerable<Node> unpackedContentNodes)
    {
        foreach (var node in unpackedContentNodes)
        {
            PhysicalNodes[node.PhysicalPath] = node;
            
            if (_relativeNodes.IsValueCreated)
            {
                _relativeNodes.Value[node.NodePath] = node;
            }
        }
    }

    private void AddDecompiledData(Node targetNode, IEnumerable<Node> decompileDataNodes)
    {
        foreach (var node in decompileDataNodes.Where(x => x.NodeType == NodeType.DecompiledData))
        {
            PhysicalNodes[node.PhysicalPath] = node;

            if (_relativeNodes.IsValueCreated)
            {
                _relativeNodes.Value[node.NodePath] = node;
            }
        }
    }
    
    private void AddVirtualFolder(Node targetNode, IEnumerable<Node> entryNodes)
    {
        foreach (var node in entryNodes)
        {
            PhysicalNodes[node.PhysicalPath] = node;

            if (_relativeNodes.IsValueCreated)
            {
                _relativeNodes.Value[node.NodePath] = node;
            }
        }
    }
    
    public Node? GetParent(Node node) => GetParent(node.NodePath);

    /// <summary>
    /// The parent path is the text before the last backslash: for "src\a\b.cs" it is "src\a",
    /// looked up ignoring case. A path with no backslash, such as "src", or one starting with its
    /// only backslash, gives null. The call builds the node-path index if it does not exist yet.
    /// </summary>
    public Node? GetParent(string nodePath)
    {
        Node? parent = null;
        var lastIndexOfBackSlash = nodePath.LastIndexOf('\\');

        if (lastIndexOfBackSlash > 0)
        {
            var parentNodePath = nodePath.Substring(0, lastIndexOfBackSlash);

            if (parentNodePath.Length < nodePath.Length)
            {
                _relativeNodes.Value.TryGetValue(parentNodePath, out parent);
            }
        }

        return parent;
    }
    
    /// <returns>Changed node.</returns>
    public Node ShouldScanByCore(string physicalPath, ScanAppType core)
    {
        var node = GetTargetNode(physicalPath);
        node.ShouldScanByCore(core);
        return node;
    }

    /// <returns>Changed node.</returns>
    public Node ShouldNotScanByCore(string physicalPath, ScanAppType core)
    {
        var node = GetTargetNode(physicalPath);
        node.ShouldNotScanByCore(core);
        return node;
    }

    /// <returns>Changed node.</returns>
    public Node SetScanningByCore(string physicalPath, ScanAppType scanningByCore)
    {
        var node = GetTargetNode(physicalPath);
        node.SetScanningByCore(scanningByCore);
        return node;
    }

    /// <returns>Changed node.</returns>
    public Node SetScannedByCore(string physicalPath, ScanAppType scannedByCore)
    {
        var node = GetTargetNode(physicalPath);
        node.SetScannedByCore(scannedByCore);
        return node;
    }

    /// <summary>
    /// Used by the four per-core methods above, so each one throws InvalidOperationException for an
    /// unknown physical path.
    /// </summary>
    private Node GetTargetNode(string physicalPath)
    {
        if (PhysicalNodes.TryGetValue(physicalPath, out var node))
        {
            return node;
        }

        throw new InvalidOperationException($"Can't find target node \"{physicalPath}\".");
    }

    #endregion
    [IgnoreMember]
    public Node RootNode { get; }
}
