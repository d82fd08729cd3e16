/*
 * Localized description that adds an Html string at MessagePack key 2, after the base class's
 * header and description at keys 0 and 1.
 */
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public sealed class DescriptionValue : DescriptionBaseValue
    {
        [SerializationConstructor]
        public DescriptionValue(
            string header,
            string description,
            string html) : base(header, description)
        {
            this.Html = html;
        }

        [Key(2)]
        public string Html { get; }
    }
}
