/*
 * Reports that MSBuild tools of a given version were not found, storing that version string. It
 * fills the version into message templates through FormatErrorMessageInternal. It compares, hashes
 * and feeds the version to ComputeHash with exact ordinal matching.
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
    /// There is no MessagePackObject attribute here; the one on ErrorBase is inherited, so the Key
    /// and SerializationConstructor attributes below make it MessagePack-serializable.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    public sealed class MsBuildToolsNotFoundError : ErrorBase, IEquatable<ErrorBase>
    {
        /// <summary>
        /// Version has no setter, so Newtonsoft sets it only through this parameter, matched to the
        /// "Version" key by name.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public MsBuildToolsNotFoundError( string version ) : base()
        {
            this.Version = version;
        }

        [JsonProperty( "Version" )]
        [Key( 0 )]
        public string Version { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        /// <summary>
        /// Replaces each case-sensitive "{version}" token. With Version "17.0", "MSBuild {version}
        /// missing" becomes "MSBuild 17.0 missing", and a null Version removes the token.
        /// </summary>
        protected override string FormatErrorMessageInternal( string message, string originalErrorMessage ) => message.Replace( "{version}", this.Version );

        /// <summary>
        /// Uses the ordinal comparer to stay consistent with OrdinalEquals in Equals.
        /// </summary>
        public override int GetHashCode() => new HashCode( base.GetHashCode() ).Add( this.Version, StringComparer.Ordinal );

        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is MsBuildToolsNotFoundError o && this.Version.OrdinalEquals( o.Version );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer ) => base.ComputeHash( computer ).Add( this.Version, false );
    }
}
