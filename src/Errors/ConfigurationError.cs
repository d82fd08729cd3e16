/*
 * Payload-free error; equality holds for any other ConfigurationError, and hashing falls back to
 * the type-name hash in ErrorBase.
 */
using System;
using MessagePack;

namespace Messages.Errors
{
    /// <summary>
    ///     Represents a configuration error.
    /// </summary>
    [MessagePackObject]
    public sealed class ConfigurationError : ErrorBase, IEquatable<ErrorBase>
    {
        bool IEquatable<ErrorBase>.Equals(ErrorBase other) => other is ConfigurationError;
    }
}
