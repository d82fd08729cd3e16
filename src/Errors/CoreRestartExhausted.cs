/*
 * Error carrying a single ScanAppType value. Equality compares that value, and both hashes add it
 * cast to int on top of the type-name starting value.
 */
using System;
using Messages.DataContracts.Enums;
using MessagePack;
using Newtonsoft.Json;
using Utilities.Common;

namespace Messages.Errors
{
    [MessagePackObject]
    public sealed class CoreRestartExhausted : ErrorBase, IEquatable<ErrorBase>
    {
        #region Construction

        [JsonConstructor]
        [SerializationConstructor]
        public CoreRestartExhausted(ScanAppType appType)
        {
            AppType = appType;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Serialized as "AppType" in JSON and at position 0 in MessagePack; the constructor
        /// parameter appType binds to it when reading.
        /// </summary>
        [JsonProperty("AppType")]
        [Key(0)]
        public ScanAppType AppType { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        #endregion

        public override int GetHashCode() => new HashCode(base.GetHashCode()).Add((int)AppType);
        bool IEquatable<ErrorBase>.Equals(ErrorBase other) => other is CoreRestartExhausted error && AppType == error.AppType;
        public override HashCodeComputer ComputeHash(HashCodeComputer computer) => base.ComputeHash(computer).Add((int)AppType);
    }
}
