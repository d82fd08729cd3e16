/*
 * Error with no payload; every ConnectionFailed instance equals any other of the same type.
 */
using System;
using MessagePack;

namespace Messages.Errors
{
    [MessagePackObject]
    public sealed class ConnectionFailed : ErrorBase, IEquatable<ErrorBase>
    {
        bool IEquatable<ErrorBase>.Equals(ErrorBase other) => other is ConnectionFailed;
    }
}
