/*
 * Abstract base for a localized description holding a header and a description text; subclasses
 * add their own MessagePack keys from 2 upward.
 */
using Messages.DataContracts.Enums;
using MessagePack;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public abstract class DescriptionBaseValue
    {
        public DescriptionBaseValue(
            string header,
            string description)
        {
            this.Header = header;
            this.Description = description;
        }

        [Key(0)]
        public string Header { get; }

        [Key(1)]
        public string Description { get; }
    }
}
