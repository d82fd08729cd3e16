namespace Messages.Errors
{
    using System;

    using MessagePack;
    using Newtonsoft.Json;
    using Utilities.Common;
    using Utilities.Common.Extensions;

    /// <summary>
    /// Pattern message error.
    /// </summary>
    public class PatternError : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PatternError"/> class.
        /// </summary>
        /// <param name="patternKey">The message pattern key.</param>
        /// <param name="pattern">The failed pattern.</param>
        /// <param name="line">The begin line of pattern.</param>
        /// <param name="column">The begin column of pattern.</param>
        /// <param name="endLine">The end line of pattern.</param>
        /// <param name="endColumn">The end column of pattern.</param>
        /// <param name="message">The error message.</param>
        [JsonConstructor]
        [SerializationConstructor]
        public PatternError(
            string patternKey,
            string pattern,
            int line,
            int column,
            int endLine,
            int endColumn,
            string message)
        {
            // Start and end positions are stored as given; nothing here checks that the end comes
            // after the start.
            PatternKey = patternKey;
            Pattern = pattern;
            // The begin line and column are exposed as Line and Column; the parameters carry
            // the same names, so JSON binds them through the JsonConstructor.
            Line = line;
            Column = column;
            EndLine = endLine;
            EndColumn = endColumn;
            Message = message;
        }

        /// <summary>
        /// Gets or sets message pattern key.
        /// </summary>
        [Key(0)]
        public string PatternKey { get; set; }

        /// <summary>
        /// Gets or sets a pattern which cannot be forwarded to scanner.
        /// </summary>
        [Key(1)]
        public string Pattern { get; set; }

        /// <summary>
        /// Gets the line of the pattern location, starting from 1.
        /// </summary>
        [Key(2)]
        public int Line { get; }

        /// <summary>
        /// Gets the column of the pattern location, starting from 1.
        /// </summary>
        [Key(3)]
        public int Column { get; }

        /// <summary>
        /// Gets the exclusive end line of the pattern location.
        /// </summary>
        [Key(4)]
        public int EndLine { get; }

        /// <summary>
        /// Gets the exclusive end column of the pattern location.
        /// </summary>
        [Key(5)]
        public int EndColumn { get; }

        /// <summary>
        /// Gets the current message pattern.
        /// </summary>
        [Key(6)]
        public string Message { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has content
        /// that need to print to output.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        /// <summary>
        /// Gets a value indicating whether can show more message.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool CanShowMoreInfo => !string.IsNullOrWhiteSpace(this.Pattern);

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Strings are hashed with the same ordinal comparer that Equals uses, so equal
            // instances always get equal hash codes. Changing one comparer without the other
            // breaks hash lookups.
            return new HashCode(base.GetHashCode())
                        .Add(this.PatternKey, StringComparer.Ordinal)
                        .Add(this.Pattern, StringComparer.Ordinal)
                        .Add(this.Line)
                        .Add(this.Column)
                        .Add(this.EndLine)
                        .Add(this.EndColumn)
                        .Add(this.Message, StringComparer.Ordinal);
        }

        /// <inheritdoc/>
        bool IEquatable<ErrorBase>.Equals(ErrorBase? other)
        {
            // The type must match exactly, and every field is compared case-sensitively. Two
            // errors with the same location but a different key or message are distinct.
            return other is PatternError err &&
                    this.PatternKey.OrdinalEquals(err.PatternKey) &&
                    this.Pattern.OrdinalEquals(err.Pattern) &&
                    this.Line == err.Line &&
                    this.Column == err.Column &&
                    this.EndLine == err.EndLine &&
                    this.EndColumn == err.EndColumn &&
                    this.Message.OrdinalEquals(err.Message);
        }

        /// <inheritdoc/>
        public override HashCodeComputer ComputeHash(HashCodeComputer computer)
        {
            // Fields are fed to the computer in a fixed order after the base state. Reordering
            // them changes every computed hash.
            var computed = base.ComputeHash(computer);
            computed = computed.Add(this.PatternKey);
            computed = computed.Add(this.Pattern);
            computed = computed.Add(this.Line);
            computed = computed.Add(this.Column);
            computed = computed.Add(this.EndLine);
            computed = computed.Add(this.EndColumn);
            computed = computed.Add(this.Message);

            return computed;
        }
    }
}
