/*
 * Carries a changed scan settings object for a project. The settings are typed as the
 * IScanSettings interface at key 0, with the project id at key 1.
 */
using System;
using MessagePack;
using Messages.DataContracts;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class UpdateScanSettingsInfo
    {
        [SerializationConstructor]
        public UpdateScanSettingsInfo(IScanSettings scanSettings, Guid projectId)
        {
            ScanSettings = scanSettings;
            ProjectId = projectId;
        }

        [Key(0)]
        public IScanSettings ScanSettings { get; }

        [Key(1)]
        public Guid ProjectId { get; }
    }
}
