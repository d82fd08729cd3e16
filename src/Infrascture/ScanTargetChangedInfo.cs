/*
 * Announces a new target path for a project's scan result. As a readonly struct with keyed
 * readonly fields, it is immutable and copied by value.
 */
using System;
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public readonly struct ScanTargetChangedInfo
    {
        [Key(0)] public readonly Guid ProjectId;

        [Key(1)] public readonly Guid ScanResultId;

        [Key(2)] public readonly string TargetPath;

        public ScanTargetChangedInfo(Guid projectId, Guid scanResultId, string targetPath)
        {
            ProjectId = projectId;
            ScanResultId = scanResultId;
            TargetPath = targetPath;
        }
    }
}
