namespace Messages.Errors
{
    using MessagePack;

    /// <summary>
    /// Message for Error
    /// </summary>
    [MessagePackObject(keyAsPropertyName: false)]
    public sealed class RedirectFiltered : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <inheritdoc/>
        bool System.IEquatable<ErrorBase>.Equals(ErrorBase? other) => other is RedirectFiltered;
    }
}
