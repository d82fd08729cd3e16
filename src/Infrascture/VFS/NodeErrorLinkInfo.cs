/*
 * Links a VFS node, by path, to a scan error raised by one scan application type. All three values
 * are fixed in the constructor and exposed read-only.
 */
using System;
using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.Infrascture.VFS
{
    public sealed class NodeErrorLinkInfo
    {
        public NodeErrorLinkInfo(string nodePath, ScanAppType scanAppType, Guid errorId)
        {
            NodePath = nodePath;
            ScanAppType = scanAppType;
            ErrorId = errorId;
        }

        public string NodePath { get; }

        public ScanAppType ScanAppType { get; }

        public Guid ErrorId { get; }
    }
}
