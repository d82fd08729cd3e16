/*
 * Reports two declarations of the same class type, carrying the type name and two declaration
 * paths. Through ICollisionError the declarations are read and rewritten as FirstPath and
 * SecondPath, so code that works on the interface can change both paths in place. Equality treats
 * the type name as case-sensitive and the paths as case-insensitive, and both hash methods follow
 * the same split, so "C:\Src\A.cs" and "c:\src\a.cs" count as one path.
 */
using System;
using MessagePack;
using Newtonsoft.Json;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace Messages.Errors
{
    [MessagePackObject]
    public sealed class ClassDeclarationCollision : ErrorBase, ICollisionError, IEquatable<ErrorBase>
    {
        #region Constructors

        [JsonConstructor]
        [SerializationConstructor]
        public ClassDeclarationCollision(string type, string firstDeclaration, string secondDeclaration)
        {
            Type = type;
            FirstDeclaration = firstDeclaration;
            SecondDeclaration = secondDeclaration;
        }

        #endregion


        #region Properties

        /// <summary>
        /// The MessagePack keys 0 to 2 fix array positions, so renumbering them breaks payloads
        /// already written with the old order.
        /// </summary>
        [JsonProperty("type")]
        [Key(0)]
        public string Type { get; }

        /// <summary>
        /// Settable, unlike Type, because the interface paths write through to it; changing it
        /// alters the hash, so do not change it while the instance is used as a dictionary or set
        /// key.
        /// </summary>
        [JsonProperty("firstDeclaration")]
        [Key(1)]
        public string FirstDeclaration { get; set; }

        [JsonProperty("secondDeclaration")]
        [Key(2)]
        public string SecondDeclaration { get; set; }

        [IgnoreMember]
        [JsonIgnore]
        public override bool HasContent => true;

        /// <inheritdoc />
        /// <remarks>Exposes the <see cref="FirstDeclaration"/> field as a path.</remarks>
        [IgnoreMember]
        [JsonIgnore]
        string ICollisionError.FirstPath
        {
            get { return FirstDeclaration; }
            set { FirstDeclaration = value; }
        }

        /// <inheritdoc />
        /// <remarks>Exposes the <see cref="SecondDeclaration"/> field as a path.</remarks>
        [IgnoreMember]
        [JsonIgnore]
        string ICollisionError.SecondPath
        {
            get { return SecondDeclaration; }
            set { SecondDeclaration = value; }
        }

        #endregion

        /// <summary>
        /// Ordinal for the type name and ordinal-ignore-case for both paths, mirroring Equals so
        /// that equal instances always produce the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode computer = new HashCode(base.GetHashCode());

            computer = computer.Add(Type, StringComparer.Ordinal);

            computer = computer.Add(FirstDeclaration, StringComparer.OrdinalIgnoreCase);
            computer = computer.Add(SecondDeclaration, StringComparer.OrdinalIgnoreCase);

            return computer;
        }

        #region IEquatable

        bool IEquatable<ErrorBase>.Equals(ErrorBase other) =>
            other is ClassDeclarationCollision error && Type.OrdinalEquals(error.Type) && FirstDeclaration.OrdinalIgnoreCaseEquals(error.FirstDeclaration) &&
            SecondDeclaration.OrdinalIgnoreCaseEquals(error.SecondDeclaration);

        /// <summary>
        /// Adds the type name as is and both paths with allowCaseDifferences, which are the same
        /// fields that Equals compares ignoring case.
        /// </summary>
        public override HashCodeComputer ComputeHash(HashCodeComputer computer)
        {
            computer = base.ComputeHash(computer);
            computer = computer.Add(Type);
            computer = computer.Add(FirstDeclaration, allowCaseDifferences: true);
            computer = computer.Add(SecondDeclaration, allowCaseDifferences: true);
            return computer;
        }

        #endregion
    }
}
