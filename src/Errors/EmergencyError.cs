/*
 * Error with no payload; every EmergencyError instance equals any other of the same type.
 */
using System;
using MessagePack;

namespace Messages.Errors
{
    [MessagePackObject]
    public sealed class EmergencyError : ErrorBase, IEquatable<ErrorBase>
    {
        bool IEquatable<ErrorBase>.Equals(ErrorBase other) => other is EmergencyError;
    }
}
