namespace Messages.Errors
{
    using MessagePack;

    /// <summary>
    /// Provides message which are unknown to agent.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: false)]
    public sealed class UnknownError : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <inheritdoc/>
        bool System.IEquatable<ErrorBase>.Equals(ErrorBase? other) => other is UnknownError;
    }
}
