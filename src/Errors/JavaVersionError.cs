/*
 * Describes a Java installation whose version did not fit, carrying the found version,
 * architecture, name and the expected value. It derives from JdkErrorMessageBase, whose ConvertBit
 * turns the expected value into ExpectedResult; that result is computed on each read and kept out
 * of both serialized forms. Equality, GetHashCode and ComputeHash all cover the four stored
 * strings in one fixed order with ordinal comparison.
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
    /// Invalid version of Java.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    [MessagePackObject]
    public sealed class JavaVersionError : JdkErrorMessageBase, IEquatable<ErrorBase>
    {
        /// <summary>
        /// Parameter order matches the Key order 0 to 3, and each parameter name matches its
        /// property. That is how Newtonsoft fills the get-only properties from JSON keys such as
        /// "version".
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public JavaVersionError( string version, string architecture, string name, string expected ) : base()
        {
            this.Version = version;
            this.Architecture = architecture;
            this.Name = name;
            this.Expected = expected;
        }

        [JsonProperty( "version" )]
        [Key( 0 )]
        public string Version { get; }

        [JsonProperty( "architecture" )]
        [Key( 1 )]
        public string Architecture { get; }

        [JsonProperty( "name" )]
        [Key( 2 )]
        public string Name { get; }

        [JsonProperty( "expected" )]
        [Key( 3 )]
        public string Expected { get; }

        /// <summary>
        /// Not stored: the value is recalculated by the inherited ConvertBit from Expected every
        /// time it is read.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public string ExpectedResult => ConvertBit( this.Expected );

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        public override int GetHashCode()
        {
            var hashCode = new HashCode( base.GetHashCode() );
            // Each null field is hashed as an empty string. Reordering the four Add calls changes
            // every hash value without changing equality.
            hashCode = hashCode.Add( this.Version ?? string.Empty, StringComparer.Ordinal );
            hashCode = hashCode.Add( this.Architecture ?? string.Empty, StringComparer.Ordinal );
            hashCode = hashCode.Add( this.Name ?? string.Empty, StringComparer.Ordinal );
            return hashCode.Add( this.Expected ?? string.Empty, StringComparer.Ordinal );
        }

        /// <summary>
        /// All four strings must match exactly, so a difference in architecture alone, such as
        /// "x64" against "x86", makes the errors unequal.
        /// </summary>
        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is JavaVersionError o && this.Version.OrdinalEquals( o.Version ) && this.Architecture.OrdinalEquals( o.Architecture ) && this.Name.OrdinalEquals( o.Name ) && this.Expected.OrdinalEquals( o.Expected );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer )
        {
            var hashCode = base.ComputeHash( computer );
            hashCode = hashCode.Add( this.Version, false );
            hashCode = hashCode.Add( this.Architecture, false );
            hashCode = hashCode.Add( this.Name, false );
            return hashCode.Add( this.Expected, false );
        }
    }
}
