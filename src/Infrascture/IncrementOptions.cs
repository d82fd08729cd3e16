/*
 * Incremental-scan options. RescanOnNewFilesAdded starts true, so it stays true unless a setter or
 * a payload sets it to false.
 */
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class IncrementOptions
    {
        public IncrementOptions()
        {
            RescanOnNewFilesAdded = true;
        }

        [Key("RescanOnNewFilesAdded")]
        public bool RescanOnNewFilesAdded { get; set; }
    }
}
