using MessagePack;

namespace Messages.DataContracts
{
    /// <summary>
    /// A piece of code and the file it stands in.
    /// </summary>
    [MessagePackObject(keyAsPropertyName: true)]
    public sealed class TextSegment
    {
        public string Value { get; set; }

        public string File { get; set; }
    }
}
