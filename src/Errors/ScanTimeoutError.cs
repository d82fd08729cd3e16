namespace Messages.Errors
{
    using System;

    using MessagePack;
    using Newtonsoft.Json;
    using Utilities.Common;
    using Utilities.Common.Extensions;

    /// <summary>
    /// Provides message that scan processes are timeout.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: false)]
    public sealed class ScanTimeoutError : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanTimeoutError"/> class.
        /// </summary>
        /// <param name="filename">The current scan file name.</param>
        [JsonConstructor]
        [SerializationConstructor]
        public ScanTimeoutError(string filename)
        {
            // The parameter is "filename" while the JSON key is "Filename"; Newtonsoft matches
            // constructor parameters without regard to case, so both bind.
            this.FileName = filename;
        }

        /// <summary>
        /// Gets or sets the current scan file name.
        /// </summary>
        [Key(0)]
        [JsonProperty("Filename")]
        public string FileName { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has content
        /// that need to print to output.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        /// <inheritdoc/>
        protected override string FormatErrorMessageInternal(string message, string originalErrorMessage)
        {
            // Only "{fileName}" is replaced. For example, "timeout in {fileName}" with "a.cs"
            // becomes "timeout in a.cs".
            return message.Replace("{fileName}", this.FileName);
        }

        /// <inheritdoc/>
        public override int GetHashCode() => new HashCode(base.GetHashCode()).Add(this.FileName, StringComparer.OrdinalIgnoreCase);

        /// <inheritdoc/>
        bool System.IEquatable<ErrorBase>.Equals(ErrorBase? other)
        {
            // File names are compared without regard to case, consistent with the
            // OrdinalIgnoreCase hash.
            return other is ScanTimeoutError err &&
                this.FileName.OrdinalIgnoreCaseEquals(err.FileName);
        }

        /// <inheritdoc/>
        public override HashCodeComputer ComputeHash(HashCodeComputer computer) => base.ComputeHash(computer).Add(this.FileName, allowCaseDifferences: true);
    }
}
