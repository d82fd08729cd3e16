/*
 * Associates a scan settings object with a project id. The marked constructor's parameters line up
 * with keys 0 and 1, and MessagePack rebuilds the immutable object through it.
 */
using System;
using MessagePack;
using Messages.DataContracts;

namespace Messages.Infrascture {
    [MessagePackObject]
    public sealed class AddScanSettingsInfo
    {
        [SerializationConstructor]
        public AddScanSettingsInfo(IScanSettings scanSettings, Guid projectId)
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
