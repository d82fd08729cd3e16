/*
 * Yara metadata value tagged with a MetadataType. Union tags 0 to 3 select the Bool, Int32, String
 * or Object implementation, while MetadataType numbers Object as 0 and Bool as 1.
 */
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Messages.DataContracts
{
    [Union(0, typeof(YaraMetadataBool))]
    [Union(1, typeof(YaraMetadataInt32))]
    [Union(2, typeof(YaraMetadataString))]
    [Union(3, typeof(YaraMetadataObject))]
    public interface IYaraMetadata
    {
        MetadataType Type { get; }
    }

    public enum MetadataType : byte
    {
        Object,
        Bool,
        Int32,
        String
    }
}
