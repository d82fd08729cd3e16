/*
 * Locates a problem in custom rules text by a begin and end line and column, carried through JSON
 * and MessagePack and always marked for localization. A template is filled with the triggering
 * error text and the begin position. The end position is kept for equality and hashing but is not
 * substituted into the message.
 */
using System;
using MessagePack;
using Newtonsoft.Json;
using Utilities.Common;

namespace Messages.Errors
{
    /// <summary>
    ///     Represents an error on the custom rules format.
    /// </summary>
    [MessagePackObject]
    public sealed class CustomRulesFormatError : ErrorBase, IEquatable<ErrorBase>
    {
        #region Construction

        [JsonConstructor]
        [SerializationConstructor]
        public CustomRulesFormatError(int beginLine, int endLine, int beginColumn, int endColumn)
        {
            BeginLine = beginLine;
            EndLine = endLine;
            BeginColumn = beginColumn;
            EndColumn = endColumn;
        }

        #endregion

        #region Properties

        /// <summary>
        /// With no JsonProperty, JSON uses the property names, which Newtonsoft matches to the
        /// lower-camel constructor parameters ignoring case; keys 0 to 3 fix the MessagePack array
        /// order.
        /// </summary>
        [Key(0)]
        public int BeginLine { get; }

        [Key(1)]
        public int EndLine { get; }

        [Key(2)]
        public int BeginColumn { get; }

        [Key(3)]
        public int EndColumn { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        [JsonIgnore]
        [IgnoreMember]
        public override bool UseLocalization => true;

        #endregion

        #region Methods

        /// <summary>
        /// Example: the template "{message} at {beginLine}:{beginColumn}", with original
        /// "Unexpected token", BeginLine 3 and BeginColumn 14, gives "Unexpected token at 3:14";
        /// {endLine} and {endColumn} are left untouched.
        /// </summary>
        protected override string FormatErrorMessageInternal(string message, string originalErrorMessage)
        {
            return message
                .Replace("{message}", originalErrorMessage)
                .Replace("{beginLine}", BeginLine.ToString())
                .Replace("{beginColumn}", BeginColumn.ToString());
        }

        #endregion

        public override int GetHashCode()
        {
            HashCode computer = new HashCode(base.GetHashCode());

            computer = computer.Add(BeginLine);
            computer = computer.Add(EndLine);
            computer = computer.Add(BeginColumn);
            computer = computer.Add(EndColumn);

            return computer;
        }

        #region IEquatable

        /// <summary>
        /// All four coordinates must match, and both hash methods add them in the same order.
        /// </summary>
        bool IEquatable<ErrorBase>.Equals(ErrorBase other) =>
            other is CustomRulesFormatError error && BeginLine == error.BeginLine && EndLine == error.EndLine && BeginColumn == error.BeginColumn && EndColumn == error.EndColumn;

        public override HashCodeComputer ComputeHash(HashCodeComputer computer)
        {
            computer = base.ComputeHash(computer);
            computer = computer.Add(BeginLine);
            computer = computer.Add(EndLine);
            computer = computer.Add(BeginColumn);
            computer = computer.Add(EndColumn);
            return computer;
        }

        #endregion
    }
}
