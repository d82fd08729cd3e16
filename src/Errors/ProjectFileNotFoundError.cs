namespace Messages.Errors
{
    using System;

    using MessagePack;
    using Newtonsoft.Json;
    using Utilities.Common;
    using Utilities.Common.Extensions;

    /// <summary>
    /// Message for Error
    /// </summary>
    [MessagePackObject(keyAsPropertyName: false)]
    public sealed class ProjectFileNotFoundError : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectFileNotFoundError"/> class.
        /// </summary>
        /// <param name="path">The path of the project file.</param>
        [JsonConstructor]
        [SerializationConstructor]
        public ProjectFileNotFoundError(string path)
        {
            // The path is stored as given; a null path is neither rejected nor replaced.
            Path = path;
        }

        /// <summary>
        /// Gets or sets the path of the project file.
        /// </summary>
        [Key(0)]
        public string Path { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has content
        /// that need to print to output.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        /// <inheritdoc/>
        public override int GetHashCode() => new HashCode(base.GetHashCode()).Add(this.Path, StringComparer.OrdinalIgnoreCase);

        /// <inheritdoc/>
        bool System.IEquatable<ErrorBase>.Equals(ErrorBase? other)
        {
            // Paths are compared without regard to case, so "A.csproj" and "a.csproj" count as the
            // same error.
            return other is ProjectFileNotFoundError err &&
                this.Path.OrdinalIgnoreCaseEquals(err.Path);
        }

        /// <inheritdoc/>
        public override HashCodeComputer ComputeHash(HashCodeComputer computer) => base.ComputeHash(computer).Add(this.Path, allowCaseDifferences: true);
    }
}
