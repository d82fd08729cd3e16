namespace Messages.Errors
{
    using MessagePack;

    /// <summary>
    /// Provides message that indicates source folder not found.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: false)]
    public sealed class SourceDirectoryNotFound : ErrorBase, System.IEquatable<ErrorBase>
    {
        /// <inheritdoc/>
        bool System.IEquatable<ErrorBase>.Equals(ErrorBase? other) => other is SourceDirectoryNotFound;
    }
}
