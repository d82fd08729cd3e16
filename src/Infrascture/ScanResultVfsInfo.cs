using System;
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class ScanResultVfsInfo
    {
        /// <summary>
        /// Same layout as the scan result message, kept as its own type.
        /// </summary>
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
}
