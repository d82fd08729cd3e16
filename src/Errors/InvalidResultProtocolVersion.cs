/*
 * Records a requested result protocol version together with the version used in its place, as a
 * read-only error with JSON and MessagePack forms. Both strings are set once in the constructor.
 * They then drive equality, GetHashCode and ComputeHash with exact ordinal matching, always
 * requested first and substitute second.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using MessagePack;
using Newtonsoft.Json;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace Messages.Errors
{
    /// <summary>
    /// Required result protocol version does not supported, required version was used instead.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    [MessagePackObject]
    public sealed class InvalidResultProtocolVersion : ErrorBase, IEquatable<ErrorBase>
    {
        [JsonConstructor]
        [SerializationConstructor]
        public InvalidResultProtocolVersion( string requestedVersion, string versionUsedInstead ) : base()
        {
            this.RequestedVersion = requestedVersion;
            this.VersionUsedInstead = versionUsedInstead;
        }

        /// <summary>
        /// The Key indices fix the MessagePack array layout, so swapping 0 and 1 would read stored
        /// data back with the two versions exchanged.
        /// </summary>
        [Key( 0 )]
        public string RequestedVersion { get; }

        [Key( 1 )]
        public string VersionUsedInstead { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        public override int GetHashCode()
        {
            var hashCode = new HashCode( base.GetHashCode() );
            // A null version is hashed as an empty string, so null and "" give the same hash. Add
            // returns the updated value, which is why each step is reassigned.
            hashCode = hashCode.Add( this.RequestedVersion ?? string.Empty, StringComparer.Ordinal );
            return hashCode.Add( this.VersionUsedInstead ?? string.Empty, StringComparer.Ordinal );
        }

        /// <summary>
        /// Both fields must match ordinally; for example "2.0"/"1.0" and "2.0"/"1.1" are different
        /// errors.
        /// </summary>
        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is InvalidResultProtocolVersion o && this.RequestedVersion.OrdinalEquals( o.RequestedVersion ) && this.VersionUsedInstead.OrdinalEquals( o.VersionUsedInstead );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer )
        {
            var hashCode = base.ComputeHash( computer );
            hashCode = hashCode.Add( this.RequestedVersion, false );
            return hashCode.Add( this.VersionUsedInstead, false );
        }
    }
}
