/*
 * Carries an error text and the name of the encoding in use, and Equals compares both ordinally.
 * GetHashCode and ComputeHash add only the text; equal instances still share a hash, because
 * Equals also requires matching text.
 */
using System;
using MessagePack;
using Newtonsoft.Json;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace Messages.Errors
{
    [MessagePackObject]
    public sealed class EncodingError : ErrorBase, IEquatable<ErrorBase>
    {
        #region Construction

        [JsonConstructor]
        [SerializationConstructor]
        public EncodingError(string message, string currentEncoding)
        {
            Message = message;
            CurrentEncoding = currentEncoding;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The JSON names match the constructor parameters, so the get-only properties are filled
        /// when reading; the MessagePack keys fix positions 0 and 1.
        /// </summary>
        [JsonProperty("message")]
        [Key(0)]
        public string Message { get; }

        [JsonProperty("currentEncoding")]
        [Key(1)]
        public string CurrentEncoding { get; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        #endregion

        public override int GetHashCode() => new HashCode(base.GetHashCode()).Add(Message, StringComparer.Ordinal);

        #region IEquatable

        bool IEquatable<ErrorBase>.Equals(ErrorBase other) =>
            other is EncodingError error && Message.OrdinalEquals(error.Message) && CurrentEncoding.OrdinalEquals(error.CurrentEncoding);

        public override HashCodeComputer ComputeHash(HashCodeComputer computer) => base.ComputeHash(computer).Add(Message);

        #endregion
    }
}
