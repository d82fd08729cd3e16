using MessagePack;
using Newtonsoft.Json;

namespace Messages.Common
{
    /// <summary>
    /// Progress of a long operation as a percentage.
    /// </summary>
    [MessagePackObject]
    public sealed class Progress
    {
        [JsonConstructor]
        [SerializationConstructor]
        public Progress(int value)
        {
            Value = value;
        }

        /// <summary>
        /// Gets the progress in percent.
        /// </summary>
        [Key(0)]
        public int Value { get; }
    }
}
