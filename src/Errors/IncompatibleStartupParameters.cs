/*
 * Holds a text naming startup options that cannot be used together, as an error with JSON and
 * MessagePack forms. Unlike the file-name errors, the text is matched exactly by ordinal
 * comparison, so "-a" and "-A" are different errors. The same rule drives GetHashCode, Equals and
 * the false flag passed to ComputeHash.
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
    /// Incompatible startup options.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    [MessagePackObject]
    public sealed class IncompatibleStartupParameters : ErrorBase, IEquatable<ErrorBase>
    {
        [JsonConstructor]
        [SerializationConstructor]
        public IncompatibleStartupParameters( string parameters ) : base()
        {
            this.Parameters = parameters;
        }

        /// <summary>
        /// Without a JsonProperty attribute the JSON key is the property name, Parameters. Since
        /// there is no setter, Newtonsoft can fill it only through the constructor parameter of the
        /// same name.
        /// </summary>
        [Key( 0 )]
        public string Parameters { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        /// <summary>
        /// StringComparer.Ordinal here must stay in step with OrdinalEquals in Equals.
        /// </summary>
        public override int GetHashCode() => new HashCode( base.GetHashCode() ).Add( this.Parameters, StringComparer.Ordinal );

        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is IncompatibleStartupParameters o && this.Parameters.OrdinalEquals( o.Parameters );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer ) => base.ComputeHash( computer ).Add( this.Parameters, false );
    }
}
