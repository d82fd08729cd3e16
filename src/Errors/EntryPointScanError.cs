/*
 * Carries one file name, compared and hashed without regard to case, so "Main.cs" and "MAIN.CS"
 * make equal errors.
 */
using System;
using MessagePack;
using Newtonsoft.Json;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace Messages.Errors
{
    [MessagePackObject]
    public sealed class EntryPointScanError : ErrorBase, IEquatable<ErrorBase>
    {
        #region Construction

        [JsonConstructor]
        [SerializationConstructor]
        public EntryPointScanError(string fileName)
        {
            FileName = fileName;
        }

        #endregion

        #region Properties

        /// <summary>
        /// With no JsonProperty, JSON uses "FileName". The setter lets callers change the name
        /// later, which alters the hash, so do not change it while the instance is used as a key.
        /// </summary>
        [Key(0)]
        public string FileName { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        #endregion

        public override int GetHashCode() => new HashCode(base.GetHashCode()).Add(FileName, StringComparer.OrdinalIgnoreCase);
        bool IEquatable<ErrorBase>.Equals(ErrorBase other) => other is EntryPointScanError error && FileName.OrdinalIgnoreCaseEquals(error.FileName);
        public override HashCodeComputer ComputeHash(HashCodeComputer computer) => base.ComputeHash(computer).Add(FileName, allowCaseDifferences: true);
    }
}
