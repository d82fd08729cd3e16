/*
 * Immutable progress report for a scan: a stage, an optional sub-stage name and an integer value,
 * plus ready-made reports for the start and end stages. Equality compares all three fields,
 * matching the sub-stage ordinally, and the hash uses the same fields so the two agree. The
 * extension method decides from the stage and sub-stage whether a report counts as having a value.
 */
using System;
using MessagePack;
using Messages.DataContracts.Enums;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Utilities.Common;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public struct ScanProgress : IEquatable<ScanProgress>
    {
        [JsonConstructor]
        [SerializationConstructor]
        public ScanProgress(
            Stage stage,
            string subStage,
            int value)
        {
            this.Stage = stage;
            this.SubStage = subStage;
            this.Value = value;
        }

        /// <summary>
        /// SubStage is null in this overload and the next; the next also sets Value to 0.
        /// </summary>
        public ScanProgress(
            Stage stage,
            int value) : this(stage, null, value)
        {
        }

        public ScanProgress(
            Stage stage) : this(stage, null, 0)
        {
        }

        [Key(0)]
        [JsonConverter(typeof(StringEnumConverter))]
        public Stage Stage { get; }

        [Key(1)]
        public string SubStage { get; }

        [Key(2)]
        public int Value { get; }

        /// <summary>
        /// These are properties, so each read builds a new struct; each equals any report with the
        /// same stage, a null sub-stage and a value of 0.
        /// </summary>
        [IgnoreMember]
        public static ScanProgress Initialize => new ScanProgress(Stage.Initialize, 0);

        [IgnoreMember]
        public static ScanProgress Done => new ScanProgress(Stage.Done, 0);

        [IgnoreMember]
        public static ScanProgress Failed => new ScanProgress(Stage.Failed, 0);

        [IgnoreMember]
        public static ScanProgress Aborted => new ScanProgress(Stage.Aborted, 0);

        #region IEquatable

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator ==(ScanProgress a, ScanProgress b) => a.Equals(b);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool operator !=(ScanProgress a, ScanProgress b) => !(a == b);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override int GetHashCode()
        {
            return new HashCode(1837830969)
                .Add(Stage)
                .Add(Value)
                .Add(SubStage, StringComparer.Ordinal);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public override bool Equals(object obj)
        {
            // A boxed ScanProgress is compared by value; null or any other object gives false.
            return obj is ScanProgress other && this.Equals(other);
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool Equals(ScanProgress other)
        {
            // String == is ordinal, matching the comparer used in GetHashCode; two null sub-stages
            // are equal.
            return this.Stage == other.Stage
                && this.Value == other.Value
                && this.SubStage == other.SubStage;
        }
        #endregion
    }

    public static class ScanProgressExtensions
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool HaveValue(this ScanProgress scanProgress)
        {
            // Stages not listed below, such as Done or Failed, keep false.
            bool haveValue = false;
            switch (scanProgress.Stage)
            {
                case Stage.Scan:
                case Stage.Finalize:
                case Stage.Initialize:
                case Stage.Autocheck:
                    haveValue = true;
                    break;
                case Stage.VFSSetup:
                    // Within VFSSetup, only the "Project Preparation" sub-stage lacks a value; a
                    // null sub-stage counts as having one.
                    haveValue = scanProgress.SubStage != "Project Preparation";
                    break;
                case Stage.Precheck:
                    // Both dependency-download spellings keep false; any other sub-stage, null
                    // included, gives true.
                    switch (scanProgress.SubStage)
                    {
                        case "DependenciesDownloading":
                        case "DownloadingDependencies":
                            break;
                        default:
                            haveValue = true;
                            break;
                    }
                    break;
            }

            return haveValue;
        }
    }
}
