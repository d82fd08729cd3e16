/*
 * Holds repository access settings as a MessagePack object whose members are keyed by the strings
 * in the Key attributes, not by property names. Equals and GetHashCode cover the same fields with
 * matching comparers: CheckoutDir ignores case and the other strings compare ordinally. A new
 * property must be added to both members, and also given a key, for Clone to copy it.
 */
using Messages.DataContracts.Enums;

using MessagePack;

using System;

using Utilities.Common;
using Utilities.Common.Extensions;


namespace Messages.DataContracts
{
    /// <summary>
    /// With keyAsPropertyName false, members are written under the explicit Key strings. Changing a
    /// key string stops values stored under the other key from being read.
    /// </summary>
    [MessagePackObject(keyAsPropertyName:false)]
    public sealed class SourceControlSettings: IEquatable<SourceControlSettings>
    {
        [Key("RepositoryType")]
        public RepositoryType RepositoryType { get; set; }

        [Key("RepositoryUrl")]
        public string? RepositoryUrl { get; set; }

        [Key("CheckoutDir")]
        public string? CheckoutDir { get; set; }

        [Key("SourceControlCredentalsType")]
        public SourceControlCredentalsType SourceControlCredentalsType { get; set; }

        [Key("User")]
        public string? User { get; set; }

        /// <summary>
        /// The wire name differs from the property name, so renaming the property alone keeps the
        /// serialized form.
        /// </summary>
        [Key("RepoPassword")]
        public string? Password { get; set; }

        [Key(nameof(Catalog))]
        public string? Catalog { get; set; }

        [Key(nameof(Project))]
        public string? Project { get; set; }

        [Key(nameof(Branch))]
        public string? Branch { get; set; }

        /// <summary>
        /// The key string is what is read and written; the property name does not affect
        /// serialization.
        /// </summary>
        [Key("PubliPublicSSHKeySSHKey")]
        public string? PublicSSHKey { get; set; }

        [Key("PrivateSSHKey")]
        public string? PrivateSSHKey { get; set; }

        [Key("IncludeSubmodules")]
        public bool IncludeSubmodules { get; set; }

        [Key("UpdateSourcesBeforeScan")]
        public bool UpdateSourcesBeforeScan { get; set; }

        [Key(nameof(UseProxy))]
        public bool UseProxy { get; set; }

        [Key(nameof(CredentialsId))]
        public Guid? CredentialsId { get; set; }


        /// <summary>
        /// Makes a full deep copy by serializing to MessagePack and deserializing it, so the copy
        /// shares no state with the source. The cost is one full serialization.
        /// </summary>
        public SourceControlSettings Clone() => MessagePackSerializer.Deserialize<SourceControlSettings>(MessagePackSerializer.Serialize(this));

        /// <summary>
        /// Hashes the same fields that Equals compares, each with the matching comparer. For
        /// example, "C:\Src" and "c:\src" as CheckoutDir give equal hashes. The properties are
        /// mutable, so changing one after the object is placed in a hash set or dictionary key
        /// changes its hash.
        /// </summary>
        public override int GetHashCode() =>
            // ReSharper disable once NonReadonlyMemberInGetHashCode
            (int)new HashCode(-1677844065)
                .Add((int)RepositoryType)
                .Add(RepositoryUrl, StringComparer.Ordinal)
                .Add(CheckoutDir, StringComparer.OrdinalIgnoreCase)
                .Add((int)SourceControlCredentalsType)
                .Add(User, StringComparer.Ordinal)
                .Add(Password, StringComparer.Ordinal)
                .Add(Catalog, StringComparer.Ordinal)
                .Add(Project, StringComparer.Ordinal)
                .Add(Branch, StringComparer.Ordinal)
                .Add(PublicSSHKey, StringComparer.Ordinal)
                .Add(PrivateSSHKey, StringComparer.Ordinal)
                .Add(IncludeSubmodules)
                .Add(UpdateSourcesBeforeScan)
                .Add(UseProxy)
                .Add<Guid>(CredentialsId);


        /// <summary>
        /// Null gives false. Two null CredentialsId values are equal; a null and a set value are
        /// not.
        /// </summary>
        public bool Equals(SourceControlSettings? other) => other is not null &&
                                                            RepositoryType == other.RepositoryType &&
                                                            RepositoryUrl.OrdinalEquals(other.RepositoryUrl) &&
                                                            CheckoutDir.OrdinalIgnoreCaseEquals(other.CheckoutDir) &&
                                                            SourceControlCredentalsType == other.SourceControlCredentalsType &&
                                                            User.OrdinalEquals(other.User) &&
                                                            Password.OrdinalEquals(other.Password) &&
                                                            Catalog.OrdinalEquals(other.Catalog) &&
                                                            Project.OrdinalEquals(other.Project) &&
                                                            Branch.OrdinalEquals(other.Branch) &&
                                                            PublicSSHKey.OrdinalEquals(other.PublicSSHKey) &&
                                                            PrivateSSHKey.OrdinalEquals(other.PrivateSSHKey) &&
                                                            IncludeSubmodules == other.IncludeSubmodules &&
                                                            UpdateSourcesBeforeScan == other.UpdateSourcesBeforeScan &&
                                                            UseProxy == other.UseProxy &&
                                                            CredentialsId == other.CredentialsId;
    }
}
