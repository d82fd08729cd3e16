/*
 * Holds three progress counts (completed, processing, pending). MessagePack fills them through the
 * keyed constructor, and JSON maps them to snake-case names.
 */
using MessagePack;
using Newtonsoft.Json;

namespace Messages.AI2
{
    [MessagePackObject]
    public sealed class BlackBoxProgress
    {
        public BlackBoxProgress()
        {
        }

        [SerializationConstructor]
        public BlackBoxProgress(int completed, int processing, int pending)
        {
            this.Completed = completed;
            this.Processing = processing;
            this.Pending = pending;
        }

        [Key(0)]
        [JsonProperty("completed")]
        public int Completed { get; set; }

        [Key(1)]
        [JsonProperty("processing")]
        public int Processing { get; set; }

        [Key(2)]
        [JsonProperty("pending")]
        public int Pending { get; set; }

        /// <summary>
        /// Total is computed on each read and is left out of both serializers; for example, 3
        /// completed, 2 processing and 5 pending give 10.
        /// </summary>
        [IgnoreMember]
        [JsonIgnore]
        public int Total => Pending + Processing + Completed;
    }
}
