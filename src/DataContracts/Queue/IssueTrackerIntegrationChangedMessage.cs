/*
 * Broadcast message identifying a project, a settings record and an integer hash of those
 * settings. The three-argument constructor assigns a fresh message id, and the four-argument one
 * is the path both JSON and MessagePack deserialization take. Properties are read-only after
 * construction.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject]
    public sealed class IssueTrackerIntegrationChangedMessage : BroadcastMessage
    {
        public IssueTrackerIntegrationChangedMessage(Guid projectId, Guid settingsId, int settingsHashcode) : 
            this(Guid.NewGuid(), projectId, settingsId, settingsHashcode)
        {
        }

        [JsonConstructor]
        [SerializationConstructor]
        public IssueTrackerIntegrationChangedMessage(Guid id, Guid projectId, Guid settingsId, int settingsHashcode) : base(id)
        {
            ProjectId = projectId;
            SettingsId = settingsId;
            SettingsHashcode = settingsHashcode;
        }

        [Key(1)]
        public Guid ProjectId { get; }

        [Key(2)]
        public Guid SettingsId { get; }

        [Key(3)]
        public int SettingsHashcode { get; }
    }
}
