/*
 * A serializable exception for a rejected certificate, with the usual message and inner-exception
 * constructors plus one that rebuilds it from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Messages.Exceptions
{
    [Serializable]
    public sealed class InvalidCertificateException : Exception
    {
        public InvalidCertificateException() { }
        public InvalidCertificateException(string message) : base(message) { }
        public InvalidCertificateException(string message, Exception inner) : base(message, inner) { }
        public InvalidCertificateException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
