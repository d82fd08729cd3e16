namespace Messages.Errors
{
    using System;

    using MessagePack;
    using Newtonsoft.Json;
    using Utilities.Common;
    using Utilities.Common.Extensions;

    /// <summary>
    /// Provides message that indicates a syntax error in a file.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: false)]
    public sealed class SyntaxError : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <summary>
        /// The deserialization constructor takes only a start point and reuses line and column as
        /// the end; the serializers then set EndLine and EndColumn from the payload, so a JSON
        /// payload without an end position yields a zero-width span, for example line 3, column 5
        /// to line 3, column 5.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public SyntaxError(
            string file,
            int line,
            int column,
            string actualValue,
            string expectedValue,
            string message)
        : this(file, line, column, line, column, actualValue, expectedValue, message)
        {
        }

        /// <summary>
        /// Use this overload when the end position is known; the serializers only ever call the
        /// shorter one.
        /// </summary>
        public SyntaxError(
            string file,
            int line,
            int column,
            int endLine,
            int endColumn,
            string actualValue,
            string expectedValue,
            string message)
        {
            // Key numbers do not follow parameter order: EndLine and EndColumn use keys 6 and 7
            // after Message. Renumbering keys breaks MessagePack data already written.
            File = file;
            Line = line;
            Column = column;
            EndLine = endLine;
            EndColumn = endColumn;
            ActualValue = actualValue;
            ExpectedValue = expectedValue;
            Message = message;
        }

        /// <summary>
        /// Gets or sets a file that contains the syntax error.
        /// </summary>
        [Key(0)]
        public string File { get; set; }

        /// <summary>
        /// Gets the line in the file, starting from 1.
        /// </summary>
        [Key(1)]
        public int Line { get; }

        /// <summary>
        /// Gets the column in the file, starting from 1.
        /// </summary>
        [Key(2)]
        public int Column { get; }

        /// <summary>
        /// Gets the actual value that cause the problem.
        /// </summary>
        [Key(3)]
        public string ActualValue { get; }

        /// <summary>
        /// Gets the expected value that match the expected pattern.
        /// </summary>
        [Key(4)]
        public string ExpectedValue { get; }

        /// <summary>
        /// Gets the specific problem message description.
        /// </summary>
        [Key(5)]
        public string Message { get; }

        /// <summary>
        /// Gets or sets the exclusive end line of this location.
        /// </summary>
        [Key(6)]
        public int EndLine { get; set; }

        /// <summary>
        /// Gets or sets the exclusive end column of this location.
        /// </summary>
        [Key(7)]
        public int EndColumn { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has content
        /// that need to print to output.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        /// <summary>
        /// Gets a value indicating whether can show the actual value and expected value.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public bool CanShowMoreInfo => !string.IsNullOrWhiteSpace(this.ActualValue) && !string.IsNullOrWhiteSpace(this.ExpectedValue);

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // The file name is hashed without regard to case and the other strings ordinally,
            // mirroring Equals. Both must change together.
            return new HashCode(base.GetHashCode())
                        .Add(this.File, StringComparer.OrdinalIgnoreCase)
                        .Add(this.Line)
                        .Add(this.Column)
                        .Add(this.EndLine)
                        .Add(this.EndColumn)
                        .Add(this.ActualValue, StringComparer.Ordinal)
                        .Add(this.ExpectedValue, StringComparer.Ordinal)
                        .Add(this.Message, StringComparer.Ordinal);
        }

        /// <inheritdoc/>
        bool IEquatable<ErrorBase>.Equals(ErrorBase? other)
        {
            // File paths ignore case, but actual, expected and message text must match exactly.
            return other is SyntaxError err &&
                    this.File.OrdinalIgnoreCaseEquals(err.File) &&
                    this.Line == err.Line &&
                    this.Column == err.Column &&
                    this.EndLine == err.EndLine &&
                    this.EndColumn == err.EndColumn &&
                    this.ActualValue.OrdinalEquals(err.ActualValue) &&
                    this.ExpectedValue.OrdinalEquals(err.ExpectedValue) &&
                    this.Message.OrdinalEquals(err.Message);
        }

        /// <inheritdoc/>
        public override HashCodeComputer ComputeHash(HashCodeComputer computer)
        {
            // Only File is flagged as sensitive; the other values go in plain, in a fixed order
            // after the base state.
            var computed = base.ComputeHash(computer);
            computed = computed.Add(this.File, allowCaseDifferences: true);
            computed = computed.Add(this.Line);
            computed = computed.Add(this.Column);
            computed = computed.Add(this.EndLine);
            computed = computed.Add(this.EndColumn);
            computed = computed.Add(this.ActualValue);
            computed = computed.Add(this.ExpectedValue);
            computed = computed.Add(this.Message);

            return computed;
        }
    }
}
