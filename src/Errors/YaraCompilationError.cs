namespace Messages.Errors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using MessagePack;
    using Newtonsoft.Json;
    using Utilities.Common;
    using Utilities.Common.Extensions;

    /// <summary>
    /// Provides message that indicates yara rule compilation issues.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: false)]
    public sealed class YaraCompilationError : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="YaraCompilationError"/> class.
        /// </summary>
        /// <param name="compilationErrors">The compilation errors string.</param>
        [JsonConstructor]
        [SerializationConstructor]
        public YaraCompilationError(IEnumerable<string>? compilationErrors)
        {
            // The sequence is kept as passed, not copied, and null is allowed.
            this.CompilationErrors = compilationErrors;
        }

        /// <summary>
        /// Gets the compilation error messages.
        /// </summary>
        [Key(0)]
        [JsonProperty("compilationErrors")]
        public IEnumerable<string>? CompilationErrors { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has content
        /// that need to print to output.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        /// <summary>
        /// Gets the raw compilation error messages.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public string RawCompilationErrors
        {
            get
            {
                var rawSource = string.Empty;
                // Null and empty sequences both give an empty string. For example, ["a", "b"]
                // gives "a" and "b" joined by the platform newline.
                if (this.CompilationErrors != null && this.CompilationErrors.Any())
                {
                    rawSource = string.Join(
                       Environment.NewLine,
                       this.CompilationErrors);
                }

                return rawSource;
            }
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Entries are hashed in order with ordinal comparison, so the same messages in a
            // different order hash and compare as different.
            return new HashCode(base.GetHashCode())
                        .AddEnumerable(this.CompilationErrors, StringComparer.Ordinal);
        }

        /// <inheritdoc/>
        bool IEquatable<ErrorBase>.Equals(ErrorBase? other)
        {
            // The sequences must match element by element, in order and with case, via
            // SafeSequenceEqual.
            return other is YaraCompilationError err &&
                     this.CompilationErrors.SafeSequenceEqual(err.CompilationErrors, StringComparer.Ordinal);
        }

        /// <inheritdoc/>
        public override HashCodeComputer ComputeHash(HashCodeComputer computer)
        {
            var computed = base.ComputeHash(computer);
            // A null list adds nothing beyond the base state.
            if (this.CompilationErrors != null)
            {
                foreach (var item in this.CompilationErrors)
                {
                    computed.Add(item);
                }
            }

            return computed;
        }
    }
}
