/*
 * Reports that memory ran out while handling a named file, serializable to JSON and MessagePack.
 * Equality and hashing use the file name with case ignored. It also overrides
 * FormatErrorMessageInternal to put the file name into a message template.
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
    /// Not enough memory to do operation
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    [MessagePackObject]
    public sealed class InsufficientMemory : ErrorBase, IEquatable<ErrorBase>
    {
        [JsonConstructor]
        [SerializationConstructor]
        public InsufficientMemory( string fileName ) : base()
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
        /// Replaces each exact, case-sensitive "{fileName}" token. With FileName "big.log", "Out of
        /// memory in {fileName}" becomes "Out of memory in big.log". A null FileName removes the
        /// token, and a "{FileName}" spelling is left untouched.
        /// </summary>
        protected override string FormatErrorMessageInternal( string message, string originalErrorMessage ) => message.Replace( "{fileName}", this.FileName );

        /// <summary>
        /// Case-insensitive to agree with Equals, so "BIG.LOG" and "big.log" share a hash.
        /// </summary>
        public override int GetHashCode() => new HashCode( base.GetHashCode() ).Add( this.FileName, StringComparer.OrdinalIgnoreCase );

        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is InsufficientMemory o && this.FileName.OrdinalIgnoreCaseEquals( o.FileName );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer ) => base.ComputeHash( computer ).Add( this.FileName, true );
    }
}
