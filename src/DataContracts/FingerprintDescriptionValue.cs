/*
 * Description for a fingerprint issue that adds Link, Solution and SolutionLink strings at
 * MessagePack keys 2 to 4, after the base header and description at keys 0 and 1. All values are
 * set once, through the constructor.
 */
using Messages.DataContracts.Enums;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public sealed class FingerprintDescriptionValue : DescriptionBaseValue
    {
        [SerializationConstructor]
        public FingerprintDescriptionValue(
            string header,
            string description,
            string link,
            string solution,
            string solutionLink) : base(header, description)
        {
            this.Link = link;
            this.Solution = solution;
            this.SolutionLink = solutionLink;
        }

        [Key(2)]
        public string Link { get; }

        [Key(3)]
        public string Solution { get; }

        [Key(4)]
        public string SolutionLink { get; }
    }
}
