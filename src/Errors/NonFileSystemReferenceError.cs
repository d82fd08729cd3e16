/*
 * Reports a project reference given by a project name and a schema, as a read-only error with JSON
 * and MessagePack forms. FormatErrorMessageInternal puts both values into a message template.
 * Equality, GetHashCode and ComputeHash use the two strings with exact ordinal matching, name
 * first and schema second.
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
    /// Happens when project reference is not correct.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    [MessagePackObject]
    public sealed class NonFileSystemReferenceError : ErrorBase, IEquatable<ErrorBase>
    {
        [JsonConstructor]
        [SerializationConstructor]
        public NonFileSystemReferenceError( string projectName, string schema ) : base()
        {
            this.ProjectName = projectName;
            this.Schema = schema;
        }

        /// <summary>
        /// With no JsonProperty attribute, the JSON keys are "ProjectName" and "Schema", which
        /// Newtonsoft ties to the constructor parameters by name.
        /// </summary>
        [Key( 0 )]
        public string ProjectName { get; }

        [Key( 1 )]
        public string Schema { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        /// <summary>
        /// Replacement runs name first. For ProjectName "Core" and Schema "http", "{projectName}
        /// uses {schema}" becomes "Core uses http". A project name that itself contains "{schema}"
        /// also has that text replaced in the second step.
        /// </summary>
        protected override string FormatErrorMessageInternal( string message, string originalErrorMessage ) => message.Replace( "{projectName}", this.ProjectName ).Replace( "{schema}", this.Schema );

        public override int GetHashCode()
        {
            var hashCode = new HashCode( base.GetHashCode() );
            // A null name or schema is hashed as an empty string.
            hashCode = hashCode.Add( this.ProjectName ?? string.Empty, StringComparer.Ordinal );
            return hashCode.Add( this.Schema ?? string.Empty, StringComparer.Ordinal );
        }

        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is NonFileSystemReferenceError o && this.ProjectName.OrdinalEquals( o.ProjectName ) && this.Schema.OrdinalEquals( o.Schema );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer )
        {
            var hashCode = base.ComputeHash( computer );
            hashCode = hashCode.Add( this.ProjectName, false );
            return hashCode.Add( this.Schema, false );
        }
    }
}
