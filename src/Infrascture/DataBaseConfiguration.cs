/*
 * MessagePack settings object whose string keys match the property names; it holds a database
 * directory, a storage mode and a connection string.
 */
namespace Messages.Infrascture
{
    [MessagePack.MessagePackObject]
    public sealed class DataBaseConfiguration
    {
        [MessagePack.Key("DataBaseDirectory")]
        public string DataBaseDirectory { get; set; }

        [MessagePack.Key("StorageMode")]
        public Messages.Infrascture.StorageMode StorageMode { get; set; }

        [MessagePack.Key("DataBaseConnectionString")]
        public string DataBaseConnectionString { get; set; }
    }
}
