/*
 * Records that no JDK was found, carrying the path that was searched and the version that was
 * wanted. The path is compared and hashed without regard to case, while the version uses exact
 * ordinal matching. ExpectedVersionResult runs the version through the inherited ConvertBit each
 * time it is read.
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
    /// JDK not found in <see cref="Constants.DirNameWithJavaVersion"/> folder.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    [MessagePackObject]
    public sealed class JdkNotFound : JdkErrorMessageBase, IEquatable<ErrorBase>
    {
        [JsonConstructor]
        [SerializationConstructor]
        public JdkNotFound( string expectedPath, string expectedVersion ) : base()
        {
            this.ExpectedPath = expectedPath;
            this.ExpectedVersion = expectedVersion;
        }

        [JsonProperty( "expectedPath" )]
        [Key( 0 )]
        public string ExpectedPath { get; }

        [JsonProperty( "expectedVersion" )]
        [Key( 1 )]
        public string ExpectedVersion { get; }

        [JsonIgnore]
        [IgnoreMember]
        public string ExpectedVersionResult => ConvertBit( this.ExpectedVersion );

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        public override int GetHashCode()
        {
            var hashCode = new HashCode( base.GetHashCode() );
            // The rules are mixed, matching Equals: the path hash ignores case and the version
            // hash does not. A null value in either field is hashed as an empty string.
            hashCode = hashCode.Add( this.ExpectedPath ?? string.Empty, StringComparer.OrdinalIgnoreCase );
            return hashCode.Add( this.ExpectedVersion ?? string.Empty, StringComparer.Ordinal );
        }

        /// <summary>
        /// So "C:\Jdk" and "c:\jdk" with version "17" are equal, but the same path with "17" and
        /// with "17.0" is not.
        /// </summary>
        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is JdkNotFound o && this.ExpectedPath.OrdinalIgnoreCaseEquals( o.ExpectedPath ) && this.ExpectedVersion.OrdinalEquals( o.ExpectedVersion );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer )
        {
            var hashCode = base.ComputeHash( computer );
            // The path takes true and the version false, following the same case rules as Equals.
            hashCode = hashCode.Add( this.ExpectedPath, true );
            return hashCode.Add( this.ExpectedVersion, false );
        }
    }
}
