/*
 * Links a VFS node path to an issue found by one scan application type, with the issue's id, its
 * type as a string and its level as an enum. MessagePack reads the five values by position, 0 to
 * 4, through the marked constructor, so reordering the keys breaks existing payloads.
 */
using System;
using MessagePack;
using Messages.DataContracts;
using Messages.DataContracts.Enums;

namespace Messages.Infrascture.VFS
{
    [MessagePackObject]
    public sealed class NodeIssueLinkInfo
    {
        [SerializationConstructor]
        public NodeIssueLinkInfo(string nodePath, ScanAppType scanAppType, Guid issueId, string issueType, IssueLevel issueLevel)
        {
            NodePath = nodePath;
            ScanAppType = scanAppType;
            IssueId = issueId;
            IssueType = issueType;
            IssueLevel = issueLevel;
        }

        [Key(0)]
        public string NodePath { get; }

        [Key(1)]
        public ScanAppType ScanAppType { get; }

        [Key(2)]
        public Guid IssueId { get; }

        [Key(3)]
        public string IssueType { get; }

        [Key(4)]
        public IssueLevel IssueLevel { get; }
    }
}
