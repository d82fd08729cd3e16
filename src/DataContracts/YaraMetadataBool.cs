using MessagePack;

namespace Messages.DataContracts
{
    /// <summary>
    /// A YARA rule metadata value of kind Bool.
    /// </summary>
    [MessagePackObject]
    public sealed class YaraMetadataBool : IYaraMetadata
    {
        [SerializationConstructor]
        public YaraMetadataBool(bool value)
        {
            Value = value;
        }

        [IgnoreMember]
        public MetadataType Type => MetadataType.Bool;

        [Key(0)]
        public bool Value { get; }
    }
}
