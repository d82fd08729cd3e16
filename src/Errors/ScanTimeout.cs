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
    public sealed class ScanTimeout : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanTimeout"/> class.
        /// </summary>
        /// <param name="fileName">The current scan file name.</param>
        [JsonConstructor]
        [SerializationConstructor]
        public ScanTimeout(string fileName)
        {
            // The property is serialized to JSON as "Filename", so renaming the JsonProperty
            // breaks existing payloads.
            this.FileName = fileName;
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
            // Only "{fileName}" with a capital N is replaced. A null FileName removes the token,
            // since string.Replace treats a null replacement as empty.
            return message.Replace("{fileName}", this.FileName);
        }

        /// <inheritdoc/>
        public override int GetHashCode() => new HashCode(base.GetHashCode()).Add(this.FileName, StringComparer.OrdinalIgnoreCase);

        /// <inheritdoc/>
        bool System.IEquatable<ErrorBase>.Equals(ErrorBase? other)
        {
            // File names are compared without regard to case, consistent with the
            // OrdinalIgnoreCase hash.
            return other is ScanTimeout err &&
                this.FileName.OrdinalIgnoreCaseEquals(err.FileName);
        }

        /// <inheritdoc/>
        public override HashCodeComputer ComputeHash(HashCodeComputer computer) => base.ComputeHash(computer).Add(this.FileName, allowCaseDifferences: true);
    }
}
