/*
 * A serializable exception for a wrong certificate password, with the usual message and
 * inner-exception constructors plus one that rebuilds it from serialized data.
 */
using System;
using System.Runtime.Serialization;

namespace Messages.Exceptions
{
    [Serializable]
    public sealed class InvalidCertificatePasswordException : Exception
    {
        public InvalidCertificatePasswordException() { }
        public InvalidCertificatePasswordException(string message) : base(message) { }
        public InvalidCertificatePasswordException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// The class is sealed, so this protected constructor is reached only through
        /// deserialization.
        /// </summary>
        protected InvalidCertificatePasswordException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
