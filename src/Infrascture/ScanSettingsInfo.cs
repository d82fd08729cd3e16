/*
 * Identifies one scan settings record within a project by two ids, serialised by position with the
 * settings id first.
 */
using System;
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class ScanSettingsInfo
    {
        [SerializationConstructor]
        public ScanSettingsInfo(Guid scanSettingsId, Guid projectId)
        {
            ScanSettingsId = scanSettingsId;
            ProjectId = projectId;
        }

        [Key(0)]
        public Guid ScanSettingsId { get; }

        [Key(1)]
        public Guid ProjectId { get; }
    }
}
