/*
 * Names a single startup parameter that was rejected, as a serializable error. The parameter text
 * is read-only after construction and is compared, hashed and fed to ComputeHash case-sensitively,
 * so two instances are equal only when the text matches character for character.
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
    /// Some startup parameter does not correct.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    [MessagePackObject]
    public sealed class IncorrectStartupParameter : ErrorBase, IEquatable<ErrorBase>
    {
        /// <summary>
        /// Parameter has no setter, so Newtonsoft can fill it only through this constructor,
        /// matching the parameter to the property by name. Renaming either side would leave it null
        /// after reading JSON.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public IncorrectStartupParameter( string parameter ) : base()
        {
            this.Parameter = parameter;
        }

        [Key( 0 )]
        public string Parameter { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        public override int GetHashCode() => new HashCode( base.GetHashCode() ).Add( this.Parameter, StringComparer.Ordinal );

        /// <summary>
        /// Ordinal comparison, so "Port" and "port" are two different errors.
        /// </summary>
        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is IncorrectStartupParameter o && this.Parameter.OrdinalEquals( o.Parameter );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer ) => base.ComputeHash( computer ).Add( this.Parameter, false );
    }
}
