namespace Messages.Errors
{
    using MessagePack;

    /// <summary>
    /// Provides message that preprocessing has timed out.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: false)]
    public sealed class PreprocessingTimeoutError : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <inheritdoc/>
        bool System.IEquatable<ErrorBase>.Equals(ErrorBase? other) => other is PreprocessingTimeoutError;
    }
}
