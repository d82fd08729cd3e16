namespace Messages.Errors
{
    using System;

    using MessagePack;
    using Newtonsoft.Json;
    using Utilities.Common;
    using Utilities.Common.Extensions;

    /// <summary>
    /// Provides message that indicates a directory name collision has occurred while decompiling trying
    /// to create the directory where the jar contents should be extracted.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: false)]
    public sealed class UnpackNameCollision : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnpackNameCollision"/> class.
        /// </summary>
        /// <param name="pathToJavaArchive">The path to the Java Archive decompiled.</param>
        /// <param name="unpackedDir">Destination folder the Java Archive was extracted to.</param>
        [JsonConstructor]
        [SerializationConstructor]
        public UnpackNameCollision(string pathToJavaArchive, string unpackedDir)
        {
            // Both paths are stored as given; nulls are not rejected.
            PathToJavaArchive = pathToJavaArchive;
            UnpackedDir = unpackedDir;
        }

        /// <summary>
        /// Gets or sets the path to the Java Archive decompiled.
        /// </summary>
        [Key(0)]
        [JsonProperty("pathToJavaArchive")]
        public string PathToJavaArchive { get; set; }

        /// <summary>
        /// Gets or sets the name of the destination folder the Java Archive was extracted to.
        /// </summary>
        [Key(1)]
        [JsonProperty("unpackedDir")]
        public string UnpackedDir { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has content
        /// that need to print to output.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Both paths are hashed without regard to case, matching Equals, so errors that differ
            // only in case land in the same bucket and compare equal.
            var computer = new HashCode(base.GetHashCode());
            computer = computer.Add(this.PathToJavaArchive, StringComparer.OrdinalIgnoreCase);
            return computer.Add(this.UnpackedDir, StringComparer.OrdinalIgnoreCase);
        }

        /// <inheritdoc/>
        bool System.IEquatable<ErrorBase>.Equals(ErrorBase? other)
        {
            // Both the archive path and the unpack folder must match, ignoring case; a match on
            // one alone is not equal.
            return other is UnpackNameCollision c &&
           this.PathToJavaArchive.OrdinalIgnoreCaseEquals(c.PathToJavaArchive) &&
           this.UnpackedDir.OrdinalIgnoreCaseEquals(c.UnpackedDir);
        }

        /// <inheritdoc/>
        public override HashCodeComputer ComputeHash(HashCodeComputer computer)
        {
            // The boolean argument marks each path as sensitive, in the same way the named
            // sensitive argument does elsewhere. The archive path is added first; swapping the
            // order changes the hash.
            var computed = base.ComputeHash(computer);
            computed = computed.Add(this.PathToJavaArchive, true);
            return computed.Add(this.UnpackedDir, true);
        }
    }
}
