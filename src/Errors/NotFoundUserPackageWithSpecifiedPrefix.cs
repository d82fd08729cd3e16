/*
 * Reports that no user package was detected while a package prefix option was in use, holding that
 * prefix. The prefix is fixed at construction and is compared, hashed and sent to ComputeHash
 * case-sensitively.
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
    /// When user packages not detected and <see cref="OptionType.UserPackagePrefix"/> used.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    public class NotFoundUserPackageWithSpecifiedPrefix : ErrorBase, IEquatable<ErrorBase>
    {
        [JsonConstructor]
        [SerializationConstructor]
        public NotFoundUserPackageWithSpecifiedPrefix( string prefix ) : base()
        {
            this.Prefix = prefix;
        }

        [JsonProperty( "prefix" )]
        [Key( 0 )]
        public string Prefix { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        /// <summary>
        /// Uses the ordinal comparer, matching Equals, so prefixes that differ only in case are not
        /// treated as equal.
        /// </summary>
        public override int GetHashCode() => new HashCode( base.GetHashCode() ).Add( this.Prefix, StringComparer.Ordinal );

        /// <summary>
        /// The class is not sealed, so the pattern also accepts instances of a derived class that
        /// carry the same prefix.
        /// </summary>
        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is NotFoundUserPackageWithSpecifiedPrefix o && this.Prefix.OrdinalEquals( o.Prefix );

        public override HashCodeComputer ComputeHash( HashCodeComputer computer ) => base.ComputeHash( computer ).Add( this.Prefix, false );
    }
}
