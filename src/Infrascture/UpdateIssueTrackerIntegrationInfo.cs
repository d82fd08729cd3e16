/*
 * Signals an update to issue-tracker integration settings by id. It carries an integer hash of
 * those settings rather than the settings themselves.
 */
using System;
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class UpdateIssueTrackerIntegrationInfo
    {
        [SerializationConstructor]
        public UpdateIssueTrackerIntegrationInfo(Guid settingsId, int settingsHashcode)
        {
            SettingsId = settingsId;
            SettingsHashcode = settingsHashcode;
        }

        [Key(0)]
        public Guid SettingsId { get; }

        [Key(1)]
        public int SettingsHashcode { get; }
    }
}
