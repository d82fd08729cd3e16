/*
 * Error with no payload, so any two AuthFailed instances compare equal by type alone.
 */
using System;
using MessagePack;

namespace Messages.Errors
{
    [MessagePackObject]
    public sealed class AuthFailed : ErrorBase, IEquatable<ErrorBase>
    {
        bool IEquatable<ErrorBase>.Equals(ErrorBase other) => other is AuthFailed;
    }
}
