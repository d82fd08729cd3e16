/*
 * Wraps the name of a file on which a read, write or scan step failed, as an error that serializes
 * to JSON and MessagePack. Equality is by file name alone, with case ignored. GetHashCode and
 * ComputeHash both start from the base class result before adding the name, so reordering those
 * steps changes every computed hash.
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
    /// Happens on file operations like reading, writing or scanning etc.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    [MessagePackObject]
    public sealed class FileOperationError : ErrorBase, IEquatable<ErrorBase>
    {
        [JsonConstructor]
        [SerializationConstructor]
        public FileOperationError( string fileName ) : base()
        {
            this.FileName = fileName;
        }

        [JsonProperty( "Filename" )]
        [Key( 0 )]
        public string FileName { get; set; }

        /// <summary>
        /// Always true, and excluded from both serialized forms, so the flag is computed rather
        /// than stored.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        public override int GetHashCode() => new HashCode( base.GetHashCode() ).Add( this.FileName, StringComparer.OrdinalIgnoreCase );

        /// <summary>
        /// The pattern test against this sealed type accepts only another FileOperationError; any
        /// other ErrorBase, or null, gives false.
        /// </summary>
        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is FileOperationError o && this.FileName.OrdinalIgnoreCaseEquals( o.FileName );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer ) => base.ComputeHash( computer ).Add( this.FileName, true );
    }
}
