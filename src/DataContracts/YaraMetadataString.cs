using MessagePack;

namespace Messages.DataContracts
{
    /// <summary>
    /// A YARA rule metadata value of kind String.
    /// </summary>
    [MessagePackObject]
    public sealed class YaraMetadataString : IYaraMetadata
    {
        [SerializationConstructor]
        public YaraMetadataString(string value)
        {
            Value = value;
        }

        [IgnoreMember]
        public MetadataType Type => MetadataType.String;

        [Key(0)]
        public string Value { get; }
    }
}
