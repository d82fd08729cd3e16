namespace Messages.Errors
{
    using MessagePack;
    using Newtonsoft.Json;
    using Utilities.Common;
    using Utilities.Common.Extensions;

    /// <summary>
    /// Provides message that Scan Agent cannot work properly.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: false)]
    public sealed class ScanAgentError : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanAgentError"/> class.
        /// </summary>
        /// <param name="exitCode">The error code of previous scan process.</param>
        [JsonConstructor]
        [SerializationConstructor]
        public ScanAgentError(int exitCode)
        {
            // Any int is accepted, including zero and negative exit codes.
            ExitCode = exitCode;
        }

        /// <summary>
        /// Gets error code of previous scan process.
        /// </summary>
        [Key(0)]
        public int ExitCode { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has content
        /// that need to print to output.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        /// <summary>
        /// Gets a value indicating whether need to format error message
        /// from string resource.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public override bool UseLocalization => true;

        /// <inheritdoc/>
        protected override string FormatErrorMessageInternal(string message, string originalErrorMessage)
        {
            // Only the exact token "{exitCode}" is replaced, with the culture-default integer
            // text. For example, "failed ({exitCode})" with -1 becomes "failed (-1)". A message
            // without the token is returned unchanged.
            return message.Replace("{exitCode}", this.ExitCode.ToString());
        }

        /// <inheritdoc/>
        public override int GetHashCode() => new HashCode(base.GetHashCode()).Add(this.ExitCode);

        /// <inheritdoc/>
        bool System.IEquatable<ErrorBase>.Equals(ErrorBase? other)
        {
            // Two errors are equal exactly when their exit codes match; no other data takes part.
            return other is ScanAgentError err &&
                this.ExitCode == err.ExitCode;
        }

        /// <inheritdoc/>
        public override HashCodeComputer ComputeHash(HashCodeComputer computer) => base.ComputeHash(computer).Add(this.ExitCode);
    }
}
