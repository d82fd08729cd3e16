/*
 * Identifies scan settings to delete within a project. Json.NET and MessagePack both construct it
 * through the marked constructor, whose parameter names match the property names.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class DeleteScanSettingsInfo
    {
        [JsonConstructor, SerializationConstructor]
        public DeleteScanSettingsInfo(Guid scanSettingsId, Guid projectId)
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
