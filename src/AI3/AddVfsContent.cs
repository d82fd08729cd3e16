/*
 * Immutable MessagePack message carrying a core node add type, an initial file and a content
 * directory. All three are fixed in the constructor under keys 0 to 2, and JSON writes the add
 * type as its enum name.
 */
using Messages.AI3.Enums;

using MessagePack;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.AI3
{
    [MessagePackObject]
    public sealed class AddVfsContent
    {
        [SerializationConstructor]
        public AddVfsContent(CoreNodeAddType nodeAddType, string initialFile, string contentDirectory)
        {
            NodeAddType = nodeAddType;
            InitialFile = initialFile;
            ContentDirectory = contentDirectory;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        [Key(0)]
        public CoreNodeAddType NodeAddType { get; }

        [Key(1)]
        public string InitialFile { get; }

        [Key(2)]
        public string ContentDirectory { get; }
    }
}
