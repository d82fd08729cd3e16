namespace Messages.Errors
{
    using System;

    using MessagePack;
    using Newtonsoft.Json;
    using Utilities.Common;
    using Utilities.Common.Extensions;

    /// <summary>
    /// Provides message that indicates failure when validating a Java
    /// Archive (.JAR) that was the result of decompiling a WAR.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: false)]
    public sealed class WebInfNotFound : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WebInfNotFound"/> class.
        /// </summary>
        /// <param name="fileToDecompile">The file that was decompiled.</param>
        /// <param name="pathForWebInf">The locations that was checked for WEB-INF artifacts.</param>
        [JsonConstructor]
        [SerializationConstructor]
        public WebInfNotFound(string fileToDecompile, string pathForWebInf)
        {
            // Both values are stored as given; nulls are not rejected.
            FileToDecompile = fileToDecompile;
            PathForWebInf = pathForWebInf;
        }

        /// <summary>
        /// Gets or sets the file that was decompiled.
        /// </summary>
        [Key(0)]
        [JsonProperty("fileToDecompile")]
        public string FileToDecompile { get; set; }

        /// <summary>
        /// Gets or sets the locations that was checked for WEB-INF artifacts.
        /// </summary>
        [Key(1)]
        [JsonProperty("pathForWebInf")]
        public string PathForWebInf { get; set; }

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
            // Both strings are hashed without regard to case, matching the comparisons in Equals.
            var computer = new HashCode(base.GetHashCode());
            computer = computer.Add(this.FileToDecompile, StringComparer.OrdinalIgnoreCase);
            return computer.Add(this.PathForWebInf, StringComparer.OrdinalIgnoreCase);
        }

        /// <inheritdoc/>
        bool System.IEquatable<ErrorBase>.Equals(ErrorBase? other)
        {
            return other is WebInfNotFound c &&
           this.FileToDecompile.OrdinalIgnoreCaseEquals(c.FileToDecompile) &&
           this.PathForWebInf.OrdinalIgnoreCaseEquals(c.PathForWebInf);
        }

        /// <inheritdoc/>
        public override HashCodeComputer ComputeHash(HashCodeComputer computer)
        {
            // Both paths are marked sensitive, and the file is added before the location;
            // reordering changes the computed hash.
            var computed = base.ComputeHash(computer);
            computed = computed.Add(this.FileToDecompile, true);
            return computed.Add(this.PathForWebInf, true);
        }
    }
}
