/*
 * Error carrying one project name, read and written by Newtonsoft JSON and by MessagePack. It
 * fills the {projectName} placeholder in a message template and compares by the exact,
 * case-sensitive project name.
 */
using System;
using MessagePack;
using Newtonsoft.Json;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace Messages.Errors
{
    [MessagePackObject]
    public sealed class CanNotCreateProjectError : ErrorBase, IEquatable<ErrorBase>
    {
        #region Construction

        [JsonConstructor]
        [SerializationConstructor]
        public CanNotCreateProjectError(string projectName)
        {
            ProjectName = projectName;
        }

        #endregion


        #region Properties

        [Key(0)]
        public string ProjectName { get; }

        [IgnoreMember]
        [JsonIgnore]
        public override bool HasContent => true;

        #endregion

        /// <summary>
        /// Example: the template "Could not create {projectName}." with ProjectName "Api" yields
        /// "Could not create Api."; a null ProjectName removes the placeholder, because
        /// string.Replace treats a null replacement as empty.
        /// </summary>
        protected override string FormatErrorMessageInternal(string message, string originalErrorMessage) =>
            message.Replace("{projectName}", ProjectName);

        /// <summary>
        /// Starts from the base type-name hash and adds the name with an ordinal comparer, which
        /// matches the case-sensitive comparison in Equals, so equal instances hash alike.
        /// </summary>
        public override int GetHashCode() => new HashCode(base.GetHashCode()).Add(ProjectName, StringComparer.Ordinal);

        #region IEquatable

        bool IEquatable<ErrorBase>.Equals(ErrorBase other) =>
            other is CanNotCreateProjectError error && ProjectName.OrdinalEquals(error.ProjectName);

        public override HashCodeComputer ComputeHash(HashCodeComputer computer) => base.ComputeHash(computer).Add(ProjectName);

        #endregion
    }
}
