/*
 * Records a dependency, by name and version, that could not be made available, with JSON and
 * MessagePack forms. Both strings are read-only after construction and are compared and hashed
 * ordinally. So a dependency whose name differs only in letter case, or whose version text
 * differs, counts as a separate error.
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
    /// Happens when project dependency is not available.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    [MessagePackObject]
    public sealed class NotFoundDependency : ErrorBase, IEquatable<ErrorBase>
    {
        [JsonConstructor]
        [SerializationConstructor]
        public NotFoundDependency( string name, string version ) : base()
        {
            this.Name = name;
            this.Version = version;
        }

        /// <summary>
        /// JSON key "name" and MessagePack index 0; Newtonsoft fills this get-only property through
        /// the constructor parameter of the same name.
        /// </summary>
        [JsonProperty( "name" )]
        [Key( 0 )]
        public string Name { get; }

        [JsonProperty( "version" )]
        [Key( 1 )]
        public string Version { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        public override int GetHashCode()
        {
            var hashCode = new HashCode( base.GetHashCode() );
            // Null values become empty strings before hashing, so a missing and an empty version
            // hash alike.
            hashCode = hashCode.Add( this.Name ?? string.Empty, StringComparer.Ordinal );
            return hashCode.Add( this.Version ?? string.Empty, StringComparer.Ordinal );
        }

        /// <summary>
        /// Name and version must both match exactly: "lib"/"1.0" equals "lib"/"1.0" but not
        /// "Lib"/"1.0" or "lib"/"1.0.0".
        /// </summary>
        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is NotFoundDependency o && this.Name.OrdinalEquals( o.Name ) && this.Version.OrdinalEquals( o.Version );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer )
        {
            var hashCode = base.ComputeHash( computer );
            // Both fields take false, the flag these classes pass for ordinally compared strings.
            hashCode = hashCode.Add( this.Name, false );
            return hashCode.Add( this.Version, false );
        }
    }
}
