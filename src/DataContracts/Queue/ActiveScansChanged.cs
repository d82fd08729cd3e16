/*
 * Queue message carrying a snapshot array of scans in progress, each item giving a project name,
 * project id, scan result id and progress value. The array reference is stored exactly as passed.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public class ActiveScansChanged : QueueMessage
    {
        [Key(1)]
        public ActiveScanItem[] ActiveItems { get; }

        /// <summary>
        /// Draws a fresh Guid as message id, while the id-taking constructor is the one both
        /// serializers call, so a round trip keeps the original id.
        /// </summary>
        public ActiveScansChanged(ActiveScanItem[] activeItems) : this(Guid.NewGuid(), activeItems)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public ActiveScansChanged(Guid id, ActiveScanItem[] activeItems) : base(id)
        {
            ActiveItems = activeItems;
        }
    }

    [MessagePackObject]
    public class ActiveScanItem
    {
        [Key(0)]
        public string ProjectName { get; }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public Guid ScanResultId { get; }

        [Key(3)]
        public ScanProgress Progress { get; }

        [SerializationConstructor]
        public ActiveScanItem(string projectName, Guid projectId, Guid scanResultId, ScanProgress progress)
        {
            ProjectName = projectName;
            ProjectId = projectId;
            ScanResultId = scanResultId;
            Progress = progress;
        }
    }
}
