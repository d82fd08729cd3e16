/*
 * Carries one integer exit code; equality, GetHashCode and ComputeHash all use it on top of the
 * type-name starting value from ErrorBase.
 */
using System;
using MessagePack;
using Newtonsoft.Json;
using Utilities.Common;

namespace Messages.Errors
{
    /// <summary>
    ///     Represents an error that occurred when the core exited unexpectedly.
    /// </summary>
    [MessagePackObject]
    public sealed class CoreCrushedError : ErrorBase, IEquatable<ErrorBase>
    {
        #region Construction

        [JsonConstructor]
        [SerializationConstructor]
        public CoreCrushedError(int exitCode)
        {
            ExitCode = exitCode;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The JSON name "ExitCode" binds to the constructor parameter exitCode because Newtonsoft
        /// matches constructor parameters by name ignoring case; MessagePack stores it at position
        /// 0.
        /// </summary>
        [JsonProperty("ExitCode")]
        [Key(0)]
        public int ExitCode { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        #endregion

        public override int GetHashCode() => new HashCode(base.GetHashCode()).Add(ExitCode);

        /// <summary>
        /// Example: exit codes 1 and -1 give unequal errors, and each adds a different value to the
        /// hash.
        /// </summary>
        bool IEquatable<ErrorBase>.Equals(ErrorBase other) => other is CoreCrushedError error && ExitCode == error.ExitCode;
        public override HashCodeComputer ComputeHash(HashCodeComputer computer) => base.ComputeHash(computer).Add(ExitCode);
    }
}
