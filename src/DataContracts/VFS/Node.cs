/*
 * Represents one entry of a virtual file system: a physical path, a node path, metadata, and scan
 * state. The scan state is three flag sets over scan cores plus the highest issue level seen. The
 * state lives in volatile fields that only the methods here change, and the read-only properties
 * expose them under MessagePack keys 2 to 5. A core normally goes from requested
 * (ShouldScanByCore) to scanning (SetScanningByCore) to scanned (SetScannedByCore).
 */
using System;

using MessagePack;

using Messages.DataContracts.Enums;

using Newtonsoft.Json;

namespace Messages.DataContracts.VFS;


[MessagePackObject(keyAsPropertyName:false)]
public sealed class Node
{
    private volatile ScanAppType _scanByCores;
    private volatile ScanAppType _scanningByCores;
    private volatile ScanAppType _scannedByCores;
    private volatile IssueLevel _maxIssueLevel;

    private Node(ScanAppType scanByCores, ScanAppType scanningByCores, ScanAppType scannedByCores, IssueLevel maxIssueLevel)
    {
        _scanByCores = scanByCores;
        _scanningByCores = scanningByCores;
        _scannedByCores = scannedByCores;
        _maxIssueLevel = maxIssueLevel;
    }

    /// <summary>
    /// WARNING: Only for deserialization!!!
    /// </summary>
    [SerializationConstructor]
    [JsonConstructor]
    public Node(string physicalPath, string nodePath,
                IssueLevel maxIssueLevel,
                ScanAppType scanByCores, ScanAppType scanningByCores, ScanAppType scannedByCores)
    {
        PhysicalPath = physicalPath;
        NodePath = nodePath;
        _scanByCores = scanByCores;
        _scanningByCores = scanningByCores;
        _scannedByCores = scannedByCores;
        _maxIssueLevel = maxIssueLevel;
    }
    
    /// <summary>
    /// Starts with no core scanning or scanned and the default issue level.
    /// </summary>
    public Node(string physicalPath, string nodePath, ScanAppType scanByCores)
    {
        PhysicalPath = physicalPath;
        NodePath = nodePath;
        _scanByCores = scanByCores;
    }

    /// <summary>
    /// Integer keys fix each member's position in the MessagePack array, so changing a number stops
    /// earlier serialized nodes from reading correctly.
    /// </summary>
    [Key(0)]
    public string PhysicalPath { get; } = null!;

    [Key(1)]
    public string NodePath { get; } = null!;
    
    [Key(2)]
    public IssueLevel MaxIssueLevel => _maxIssueLevel;

    [Key(3)]
    public ScanAppType ScanByCores => _scanByCores;

    [Key(4)]
    public ScanAppType ScanningByCores => _scanningByCores;

    [Key(5)]
    public ScanAppType ScannedByCores => _scannedByCores;
    
    [Key(6)]
    public NodeType NodeType { get; set; }

    [Key(7)]
    public bool IncludeInScan { get; set; }

    [Key(8)]
    public LifeTimeStatus LifeTimeStatus { get; set; }

    [Key(9)]
    public long LastModifiedDate { get; set; }

    [Key(10)]
    public byte[]? Hash { get; set; }

    public void ShouldScanByCore(ScanAppType core)
    {
        // ReSharper disable once NonAtomicCompoundOperator
        _scanByCores |= core;
    }
    
    public void ShouldNotScanByCore(ScanAppType core)
    {
        // ReSharper disable once NonAtomicCompoundOperator
        _scanByCores &= ~core;
    }

    public void SetScanningByCore(ScanAppType core)
    {
        // ReSharper disable NonAtomicCompoundOperator
        _scanningByCores |= core;
        // A core that starts again loses its scanned bit, so the two sets never both hold that
        // core after this call.
        _scannedByCores &= ~core; // Scan retry
        // ReSharper restore NonAtomicCompoundOperator
    }

    public void SetScannedByCore(ScanAppType core)
    {
        // ReSharper disable NonAtomicCompoundOperator
        _scanningByCores &= ~core;
        // Moves the core from the scanning set to the scanned set.
        _scannedByCores |= core;
        // ReSharper restore NonAtomicCompoundOperator
    }

    public void UpdateIssueLevel(IssueLevel level)
    {
        // Compares levels by their byte value and keeps the larger one, so the level never drops
        // here. For example, a current level of 3 and an incoming 1 keep 3. Only SkipIssueLevel
        // lowers it.
        _maxIssueLevel = (IssueLevel)Math.Max((byte)_maxIssueLevel, (byte)level);
    }

    public void SkipIssueLevel()
    {
        _maxIssueLevel = IssueLevel.None;
    }

    /// <summary>
    /// Clears requested, scanning and scanned cores at once.
    /// </summary>
    public void SkipScanByCore()
    {
        _scanByCores = ScanAppType.None;
        _scanningByCores = ScanAppType.None;
        _scannedByCores = ScanAppType.None;
    }
}
