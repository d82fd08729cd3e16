/*
 * Reports a file that uses an unsupported language level, holding the file path and that level.
 * The file is compared and hashed ignoring case and the level ordinally. The same split is passed
 * to ComputeHash as true and false.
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
    /// Happens when file uses unsupported language level.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    [MessagePackObject]
    public sealed class LanguageLevelError : ErrorBase, IEquatable<ErrorBase>
    {
        [JsonConstructor]
        [SerializationConstructor]
        public LanguageLevelError( string @file, string unsupportedLanguageLevel ) : base()
        {
            this.File = @file;
            this.UnsupportedLanguageLevel = unsupportedLanguageLevel;
        }

        /// <summary>
        /// Settable, unlike UnsupportedLanguageLevel, so the path can change after construction and
        /// shift the hash of an instance already stored in a hash set.
        /// </summary>
        [Key( 0 )]
        public string File { get; set; }

        [Key( 1 )]
        public string UnsupportedLanguageLevel { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        public override int GetHashCode()
        {
            var hashCode = new HashCode( base.GetHashCode() );
            // A null file or level is hashed as an empty string.
            hashCode = hashCode.Add( this.File ?? string.Empty, StringComparer.OrdinalIgnoreCase );
            return hashCode.Add( this.UnsupportedLanguageLevel ?? string.Empty, StringComparer.Ordinal );
        }

        /// <summary>
        /// For example, "Src/Main.java" and "src/main.java" with level "21" are equal, but level
        /// "21" against "21-preview" is not.
        /// </summary>
        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is LanguageLevelError o && this.File.OrdinalIgnoreCaseEquals( o.File ) && this.UnsupportedLanguageLevel.OrdinalEquals( o.UnsupportedLanguageLevel );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer )
        {
            var hashCode = base.ComputeHash( computer );
            hashCode = hashCode.Add( this.File, true );
            return hashCode.Add( this.UnsupportedLanguageLevel, false );
        }
    }
}
