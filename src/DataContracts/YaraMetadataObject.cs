using MessagePack;

namespace Messages.DataContracts
{
    /// <summary>
    /// A YARA rule metadata value of kind Object.
    /// </summary>
    [MessagePackObject]
    public sealed class YaraMetadataObject : IYaraMetadata
    {
        [SerializationConstructor]
        public YaraMetadataObject(object value)
        {
            Value = value;
        }

        [IgnoreMember]
        public MetadataType Type => MetadataType.Object;

        [Key(0)]
        public object Value { get; }
    }
}
