namespace Messages.Errors
{
    using MessagePack;

    /// <summary>
    /// Provides message That means an unknown request.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: false)]
    public sealed class UnknownRequestError : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <inheritdoc/>
        bool System.IEquatable<ErrorBase>.Equals(ErrorBase? other) => other is UnknownRequestError;
    }
}
