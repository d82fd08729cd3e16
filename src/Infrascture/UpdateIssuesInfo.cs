/*
 * Carries issue data for a scan result in a project as raw bytes whose format is not defined here.
 * The array is stored by reference, so later changes by the caller show through.
 */
using System;
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class UpdateIssuesInfo
    {
        [SerializationConstructor]
        public UpdateIssuesInfo(byte[] data, Guid scanResultId, Guid projectId)
        {
            Data = data;
            ScanResultId = scanResultId;
            ProjectId = projectId;
        }

        [Key(0)]
        public byte[] Data { get; }

        [Key(1)]
        public Guid ScanResultId { get; }

        [Key(2)]
        public Guid ProjectId { get; }
    }
}
