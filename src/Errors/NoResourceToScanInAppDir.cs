/*
 * Reports that an application directory lacks a resource that has to be scanned, holding the
 * resource name and the directory text. AppDir may carry several directories joined by '|', which
 * AppDirResult splits into one per line. UseLocalization is switched on for this error, and both
 * fields are compared and hashed ignoring case.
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
    /// Application dir not contains file, which must be scanned.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    [MessagePackObject]
    public sealed class NoResourceToScanInAppDir : ErrorBase, IEquatable<ErrorBase>
    {
        [JsonConstructor]
        [SerializationConstructor]
        public NoResourceToScanInAppDir( string resourceToScan, string appDir ) : base()
        {
            this.ResourceToScan = resourceToScan;
            this.AppDir = appDir;
        }

        [JsonProperty( "resourceToScan" )]
        [Key( 0 )]
        public string ResourceToScan { get; set; }

        [JsonProperty( "appDir" )]
        [Key( 1 )]
        public string AppDir { get; set; }

        /// <summary>
        /// Splits on '|' and drops empty pieces before joining with the platform newline. For
        /// example, "C:\app||D:\app|" gives "C:\app", a newline, then "D:\app", and a null AppDir
        /// gives an empty string. The value is recomputed on each read and never serialized.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public string AppDirResult => string.Join( System.Environment.NewLine, (this.AppDir ?? string.Empty).Split( new char[]
        {
            '|'
        }, StringSplitOptions.RemoveEmptyEntries ) );

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        /// <summary>
        /// Fixed at true for every instance and kept out of both serialized forms.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public override bool UseLocalization => true;

        public override int GetHashCode()
        {
            var hashCode = new HashCode( base.GetHashCode() );
            hashCode = hashCode.Add( this.ResourceToScan ?? string.Empty, StringComparer.OrdinalIgnoreCase );
            return hashCode.Add( this.AppDir ?? string.Empty, StringComparer.OrdinalIgnoreCase );
        }

        /// <summary>
        /// Both fields ignore case, so resource "Config" in "C:\App" equals "config" in "c:\app".
        /// </summary>
        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is NoResourceToScanInAppDir o && this.ResourceToScan.OrdinalIgnoreCaseEquals( o.ResourceToScan ) && this.AppDir.OrdinalIgnoreCaseEquals( o.AppDir );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer )
        {
            var hashCode = base.ComputeHash( computer );
            hashCode = hashCode.Add( this.ResourceToScan, true );
            return hashCode.Add( this.AppDir, true );
        }
    }
}
