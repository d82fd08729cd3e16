namespace Messages.Errors
{
    using MessagePack;

    /// <summary>
    /// Provides message that all file are filtered.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: false)]
    public sealed class RequestFilteredNone : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <inheritdoc/>
        bool System.IEquatable<ErrorBase>.Equals(ErrorBase? other) => other is RequestFilteredNone;
    }
}
