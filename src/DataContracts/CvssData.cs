/*
 * Mutable holder for four strings, Base, BaseScore, Temp and TempScore, written by MessagePack at
 * keys 0 to 3 and filled through the attributed constructor when read.
 */
using Messages.DataContracts.Enums;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public class CvssData
    {
        [SerializationConstructor]
        public CvssData(string @base, string baseScore, string temp, string tempScore)
        {
            Base = @base;
            BaseScore = baseScore;
            Temp = temp;
            TempScore = tempScore;
        }

        [Key(0)]
        public string Base { get; set; }

        [Key(1)]
        public string BaseScore { get; set; }

        [Key(2)]
        public string Temp { get; set; }

        [Key(3)]
        public string TempScore { get; set; }
    }
}
