using MessagePack;

namespace Messages.DataContracts
{
    /// <summary>
    /// A YARA rule metadata value of kind Int32.
    /// </summary>
    [MessagePackObject]
    public sealed class YaraMetadataInt32 : IYaraMetadata
    {
        [SerializationConstructor]
        public YaraMetadataInt32(int value)
        {
            Value = value;
        }

        [IgnoreMember]
        public MetadataType Type => MetadataType.Int32;

        [Key(0)]
        public int Value { get; }
    }
}
