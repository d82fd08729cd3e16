/*
 * A serializable exception for a rejected access token, with the usual message and inner-exception
 * constructors plus one that rebuilds it from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Messages.Exceptions
{
    [Serializable]
    public sealed class InvalidAccessTokenException : Exception
    {
        public InvalidAccessTokenException() { }
        public InvalidAccessTokenException(string message) : base(message) { }
        public InvalidAccessTokenException(string message, Exception inner) : base(message, inner) { }
        public InvalidAccessTokenException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
