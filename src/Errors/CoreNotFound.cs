/*
 * Carries the path where the core was expected and treats paths as case-insensitive in equality
 * and in both hashes, so "C:\Core\x.exe" and "c:\core\X.EXE" count as the same error.
 */
using System;
using MessagePack;
using Newtonsoft.Json;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace Messages.Errors
{
    /// <summary>
    ///     Represents an  error that occurred when the core can't be found.
    /// </summary>
    [MessagePackObject]
    public sealed class CoreNotFound : ErrorBase, IEquatable<ErrorBase>
    {
        #region Construction

        [JsonConstructor]
        [SerializationConstructor]
        public CoreNotFound(string expectedPath)
        {
            ExpectedPath = expectedPath;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The JSON name "expectedPath" matches the constructor parameter, so the get-only property
        /// is filled when reading; MessagePack uses position 0.
        /// </summary>
        [JsonProperty("expectedPath")]
        [Key(0)]
        public string ExpectedPath { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        #endregion

        /// <summary>
        /// Ordinal-ignore-case hashing keeps equal instances on one hash, since Equals ignores
        /// case.
        /// </summary>
        public override int GetHashCode() => new HashCode(base.GetHashCode()).Add(ExpectedPath, StringComparer.OrdinalIgnoreCase);
        bool IEquatable<ErrorBase>.Equals(ErrorBase other) => other is CoreNotFound error && ExpectedPath.OrdinalIgnoreCaseEquals(error.ExpectedPath);
        public override HashCodeComputer ComputeHash(HashCodeComputer computer) => base.ComputeHash(computer).Add(ExpectedPath, allowCaseDifferences: true);
    }
}
