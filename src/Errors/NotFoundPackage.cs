/*
 * Records an entry package that was not found, together with a type string, as a read-only error
 * that serializes to JSON and MessagePack. Package and type are compared, hashed and passed to
 * ComputeHash with exact ordinal matching, package first.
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
    /// Entry package not found.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    [MessagePackObject]
    public sealed class NotFoundPackage : ErrorBase, IEquatable<ErrorBase>
    {
        [JsonConstructor]
        [SerializationConstructor]
        public NotFoundPackage( string package, string type ) : base()
        {
            this.Package = package;
            this.Type = type;
        }

        /// <summary>
        /// Exposed as "package" in JSON and as index 0 in MessagePack; changing either breaks
        /// reading of data written with the current layout.
        /// </summary>
        [JsonProperty( "package" )]
        [Key( 0 )]
        public string Package { get; }

        [JsonProperty( "type" )]
        [Key( 1 )]
        public string Type { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        public override int GetHashCode()
        {
            var hashCode = new HashCode( base.GetHashCode() );
            // A null package or type is hashed as an empty string. Add returns the updated value,
            // which is why each call is reassigned.
            hashCode = hashCode.Add( this.Package ?? string.Empty, StringComparer.Ordinal );
            return hashCode.Add( this.Type ?? string.Empty, StringComparer.Ordinal );
        }

        /// <summary>
        /// Both strings must match exactly, so "app.Main" and "App.Main" are different errors.
        /// </summary>
        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is NotFoundPackage o && this.Package.OrdinalEquals( o.Package ) && this.Type.OrdinalEquals( o.Type );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer )
        {
            var hashCode = base.ComputeHash( computer );
            // Passes false for both fields, consistent with their case-sensitive comparison in
            // Equals.
            hashCode = hashCode.Add( this.Package, false );
            return hashCode.Add( this.Type, false );
        }
    }
}
