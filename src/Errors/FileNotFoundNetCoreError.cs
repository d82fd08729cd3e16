/*
 * Records that a named file could not be found, in a form that serializes to JSON and to
 * MessagePack. The constructor stores the name, and Equals, GetHashCode and ComputeHash all use
 * it. The first two ignore letter case, so "A.cs" and "a.cs" count as the same error and land in
 * the same hash bucket.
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
    /// To .NET Core not added some files.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    [MessagePackObject]
    public sealed class FileNotFoundNetCoreError : ErrorBase, IEquatable<ErrorBase>
    {
        /// <summary>
        /// Newtonsoft binds the "Filename" JSON key to the fileName parameter because it matches
        /// constructor parameters to property names without regard to case.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public FileNotFoundNetCoreError( string fileName ) : base()
        {
            this.FileName = fileName;
        }

        [JsonProperty( "Filename" )]
        [Key( 0 )]
        public string FileName { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        /// <summary>
        /// Uses OrdinalIgnoreCase to match Equals; a case-sensitive comparer here would give equal
        /// errors different hashes.
        /// </summary>
        public override int GetHashCode() => new HashCode( base.GetHashCode() ).Add( this.FileName, StringComparer.OrdinalIgnoreCase );

        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is FileNotFoundNetCoreError o && this.FileName.OrdinalIgnoreCaseEquals( o.FileName );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer ) => base.ComputeHash( computer ).Add( this.FileName, true );
    }
}
