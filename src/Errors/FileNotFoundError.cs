/*
 * Carries a referenced value, the file it appears in, a begin and end line and column, and a
 * message. When File is non-blank the error is marked for localization, and a template receives
 * the message, file, begin line and value. Value and Message compare case-sensitively while File
 * ignores case, and all seven fields feed both hashes.
 */
using System;
using MessagePack;
using Newtonsoft.Json;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace Messages.Errors
{
    [MessagePackObject]
    public sealed class FileNotFoundError : ErrorBase, IEquatable<ErrorBase>
    {
        #region Construction

        [JsonConstructor]
        [SerializationConstructor]
        public FileNotFoundError(string value, string file, int beginLine, int endLine, int beginColumn,
            int endColumn, string message)
        {
            Value = value;
            File = file;
            BeginLine = beginLine;
            EndLine = endLine;
            BeginColumn = beginColumn;
            EndColumn = endColumn;
            Message = message;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Keys 0 to 6 fix MessagePack positions; JSON uses the property names, which Newtonsoft
        /// pairs with the constructor parameters ignoring case.
        /// </summary>
        [Key(0)]
        public string Value { get; }

        [Key(1)]
        public string File { get; set; }

        [Key(2)]
        public int BeginLine { get; }

        [Key(3)]
        public int EndLine { get; }

        [Key(4)]
        public int BeginColumn { get; }

        [Key(5)]
        public int EndColumn { get; }

        [Key(6)]
        public string Message { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        /// <summary>
        /// Example: a File of "" or "   " gives false, while "rules.xml" gives true.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public override bool UseLocalization => !string.IsNullOrWhiteSpace(File);

        #endregion

        #region Methods

        /// <summary>
        /// Example: "{file}:{beginLine}: {value} not found", with File "a.xml", BeginLine 7 and
        /// Value "b.xsd", gives "a.xml:7: b.xsd not found"; a null string field removes its
        /// placeholder.
        /// </summary>
        protected override string FormatErrorMessageInternal(string message, string originalErrorMessage)
        {
            return message
                .Replace("{message}", Message)
                .Replace("{file}", File)
                .Replace("{beginLine}", BeginLine.ToString())
                .Replace("{value}", Value);
        }

        #endregion

        /// <summary>
        /// Only File is hashed ignoring case, which matches the one ignore-case comparison in
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode computer = new HashCode(base.GetHashCode());

            computer = computer.Add(Value, StringComparer.Ordinal);

            computer = computer.Add(File, StringComparer.OrdinalIgnoreCase);
            computer = computer.Add(BeginLine);
            computer = computer.Add(EndLine);
            computer = computer.Add(BeginColumn);
            computer = computer.Add(EndColumn);
            computer = computer.Add(Message, StringComparer.Ordinal);

            return computer;
        }

        #region IEquatable

        /// <summary>
        /// The integer coordinates are checked before the string comparisons.
        /// </summary>
        bool IEquatable<ErrorBase>.Equals(ErrorBase other) =>
            other is FileNotFoundError error && BeginLine == error.BeginLine && EndLine == error.EndLine &&
            BeginColumn == error.BeginColumn && EndColumn == error.EndColumn &&
            Value.OrdinalEquals(error.Value) && File.OrdinalIgnoreCaseEquals(error.File) && Message.OrdinalEquals(error.Message);

        /// <summary>
        /// Adds the fields in the same order as GetHashCode, with only File marked to allow case
        /// differences.
        /// </summary>
        public override HashCodeComputer ComputeHash(HashCodeComputer computer)
        {
            computer = base.ComputeHash(computer);
            computer = computer.Add(Value);
            computer = computer.Add(File, allowCaseDifferences: true);
            computer = computer.Add(BeginLine);
            computer = computer.Add(EndLine);
            computer = computer.Add(BeginColumn);
            computer = computer.Add(EndColumn);
            computer = computer.Add(Message);
            return computer;
        }

        #endregion
    }
}
