/*
 * Header record of one scan: ids, version, date, progress, statistics and environment. It is
 * serialized under keys named after the properties, so renaming a property changes its wire key.
 */
using MessagePack;
using System;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public sealed class ScanResult
    {
        private const int ScanResultVersion = 1;

        [Newtonsoft.Json.JsonConstructor]
        [SerializationConstructor]
        public ScanResult(
            Guid id,
            Guid projectId,
            Guid settingsId
        )
        {
            Id = id;
            ProjectId = projectId;
            SettingsId = settingsId;
            // Statistic starts as a new instance and Version as 1 on every construction path,
            // since the other two constructors chain here.
            Statistic = new ScanResultStatistic();
            Version = ScanResultVersion;
        }

        /// <summary>
        /// settings is dereferenced for its Id, so passing null throws NullReferenceException.
        /// </summary>
        public ScanResult(
            Guid projectId,
            IScanSettings settings
        ) : this(Guid.NewGuid(), projectId, settings.Id)
        {
        }

        public ScanResult(
            Guid projectId,
            Guid settingsId
        ) : this(Guid.NewGuid(), projectId, settingsId)
        {
        }

        [Key(nameof(Id))]
        public Guid Id { get; }

        [Key(nameof(ProjectId))]
        public Guid ProjectId { get; }

        [Key(nameof(SettingsId))]
        public Guid SettingsId { get; set; }

        [Key(nameof(Version))]
        public int Version { get; set; }

        /// <summary>
        /// No constructor sets it, so it stays DateTime.MinValue until assigned.
        /// </summary>
        [Key(nameof(ScanDate))]
        public DateTime ScanDate { get; set; }

        [Key(nameof(Progress))]
        public ScanProgress Progress { get; set; }

        [Key(nameof(Statistic))]
        public ScanResultStatistic Statistic { get; set; }

        [Key(nameof(ScanEnvironment))]
        public ScanEnvironment ScanEnvironment { get; set; }

        [Key(nameof(PreviousScanResultId))]
        public Guid? PreviousScanResultId { get; set; }

        [Key(nameof(IsRunFromQueue))]
        public bool IsRunFromQueue { get; set; }
    }
}
